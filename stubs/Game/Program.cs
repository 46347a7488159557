// Stand-in for the game package (not the real game): prints the arguments it was started with and exits.
using System;

namespace Game
{
	static class Program
	{
		static void Main(string[] args)
		{
			Console.WriteLine(string.Join(Environment.NewLine, args));
		}
	}
}
