/*
 * Runs the launcher's borderless layered window, which shows an embedded web page and then a
 * loading view with a progress bar, and repaints both every frame in OnRenderLayered from the
 * shared fields. The constructor starts a chain of HTTP requests: version check, then accession,
 * then an optional verify. Each completion handler passes its work to RunOnUiThread, shows a retry
 * dialog if the request failed, and otherwise calls the next step. The last step navigates the
 * browser and calls CheckPackageDownload. Page script calls CB_Call_Gamecenter to pick a target,
 * which switches to the loading view and runs the package once the download flag is set.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using MiniJSON;
using App.Resources;
using LauncherCore;

namespace Launcher
{
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	[ComVisible(true)]
	public class FormMain : FormLayered
	{
		/// <summary>
		/// Win32 extended-style, message and hit-test codes used by CreateParams and WndProc.
		/// </summary>
		private const int WS_EX_LAYERED = 0x80000;
		private const int WM_NCHITTEST = 0x84;
		private const int WM_NCLBUTTONDBLCLK = 0xA3;
		private const int HTCLIENT = 1;
		private const int HTCAPTION = 2;
		
		//----------------------------------------------------------------------
		
		override protected CreateParams CreateParams
		{
			get {
				CreateParams cp = base.CreateParams;
				// ORs the layered flag into the base style instead of replacing it, so any
				// extended styles set by the base class are kept.
				cp.ExStyle |= WS_EX_LAYERED;
				return cp;
			}
		}
		
		//----------------------------------------------------------------------
		
		private enum PageState { Browser, Loading }
		
		//----------------------------------------------------------------------
		
		private PageState _state = PageState.Browser;
		
		//----------------------------------------------------------------------
		
		private Bitmap _browser_render_color;
		/// <summary>
		/// The web control is copied into this offscreen bitmap each frame; the bitmap is sized
		/// once in the constructor to the control's size at that moment.
		/// </summary>
		private Graphics _browser_render_graphics;
		
		private Bitmap _bi_close;
		private Bitmap _bi_minimize;
		
		private HttpDownload _http_download;
		
		/// <summary>
		/// Displayed progress from 0 to 1, eased toward the target each frame rather than jumping
		/// to it.
		/// </summary>
		private float _draw_progress;
		
		/// <summary>
		/// Cache path of the package, set by CheckPackageDownload and handed to Updater.RunPackage
		/// by CheckRunGame.
		/// </summary>
		private string _local_file;
		/// <summary>
		/// True once the package is found cached or its download succeeds; CheckRunGame runs the
		/// package only when this is set and the view is Loading.
		/// </summary>
		private bool _is_download_complete;
		/// <summary>
		/// Seconds accumulated toward the next 0.4 s caret toggle, and the toggle count whose
		/// parity decides whether the caret is drawn.
		/// </summary>
		private float _edit_cursor_time;
		private float _edit_cursor_blinks;
		
		//----------------------------------------------------------------------
		
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.Button button_minimize;
		private System.Windows.Forms.Button button_close;
		private System.Windows.Forms.WebBrowserExtended web;
		private System.Windows.Forms.Label editbar_label_progress;
		private System.Windows.Forms.Label editbar_label_value;
		private System.Windows.Forms.ProgressBar editbar_progress;
		private System.Windows.Forms.PictureBox editbar_cursor_icon;

		//----------------------------------------------------------------------
		
		public FormMain()
		{
			InitializeComponent();
			
			InitializeLayeredWindow(Width, Height, 20);
			
			Icon = AppResources.Icon();
			
			// The bitmap must exist before the first render, because RenderLayeredImmediate below
			// draws the browser state.
			_browser_render_color = new Bitmap(web.Width, web.Height);
			_browser_render_graphics = Graphics.FromImage(_browser_render_color);
			
			// Lets page script call this form's public methods such as CB_Call_Gamecenter; the
			// ComVisible attribute on the class is required for that.
			web.ObjectForScripting = this;
			
			IE.SetWebBrowserFeatures(web.Version.Major);
			
			ShellHelper.AttachNewWindowBlocker(web);
			
			_bi_close = AppResources.Close();
			_bi_minimize = AppResources.Minimize();
			
			CenterToScreen();

			// The state is set before the first immediate render so that render takes the browser
			// branch.
			SetState(PageState.Browser);
			
			RenderLayeredImmediate();
			
			CheckVersion();
			
			// While busy is set, Updater.GetProcessStartInfo appends this executable's path to any
			// child process it starts.
			Updater.SetBusy(true);
		}

		/// <summary>
		/// Shows either the web control (Browser) or the four loading-bar controls (Loading), never
		/// both.
		/// </summary>
		private void SetState(PageState state)
		{
			_state = state;
			
			if (state == PageState.Browser)
			{
				web.Visible = true;
				
				editbar_progress.Visible = false;
				editbar_cursor_icon.Visible = false;
				editbar_label_progress.Visible = false;
				editbar_label_value.Visible = false;
			}
			else
			{
				web.Visible = false;
				
				editbar_progress.Visible = true;
				editbar_cursor_icon.Visible = true;
				editbar_label_progress.Visible = true;
				editbar_label_value.Visible = true;
			}
		}

		//----------------------------------------------------------------------
		
		override protected void WndProc(ref Message m)
		{
			// A caption double-click inside the client area is rewritten to HTCLIENT before
			// default handling, so the default handler does not act on it as a title-bar
			// double-click.
			if (m.Msg == WM_NCLBUTTONDBLCLK && ClientRectangle.Contains(PointToClient(new Point(m.LParam.ToInt32()))) && m.WParam.ToInt32() == HTCAPTION)
			{
				m.WParam = (IntPtr)HTCLIENT;
			}
			
			base.WndProc(ref m);
			
			// After default hit-testing, client-area hits are reported as caption, so dragging
			// anywhere on the form moves the window. Child controls get their own hit tests and
			// keep working.
			if (m.Msg == WM_NCHITTEST && m.Result.ToInt32() == HTCLIENT)
			{
				m.Result = (IntPtr)HTCAPTION;
			}
		}
		
		//----------------------------------------------------------------------
		
		override protected void OnRenderLayered(Graphics graphics, float deltaTime)
		{
			// Each frame rebuilds the whole image: background first, then the button bitmaps
			// picked by the hover handlers.
			graphics.DrawImage(AppResources.Background(), Point.Empty);
			graphics.DrawImage(_bi_close, button_close.Location);
			graphics.DrawImage(_bi_minimize, button_minimize.Location);
			
			if (_state == PageState.Browser)
			{
				// A layered window shows only what is drawn here, so the browser's pixels are
				// copied out and drawn at the control's position.
				BrowserRenderer.WriteColorWebBrowserToImage(web, _browser_render_graphics);
				graphics.DrawImage(_browser_render_color, web.Location);
				
				_edit_cursor_time += deltaTime;
				
				// At 16 ms per frame, 25 frames reach 0.4 s and the count goes up by one. The
				// caret is drawn on even counts, so it is on for 0.4 s and off for 0.4 s.
				if (_edit_cursor_time >= 0.4f)
				{
					_edit_cursor_time = 0;
					_edit_cursor_blinks ++;
				}
				
				if (_edit_cursor_blinks % 2 == 0)
				{
					// Any exception while reading the DOM skips the caret for this frame instead
					// of stopping the render.
					try
					{
						MouseCursorHelper.POINT pos_cursor;
						
						if (MouseCursorHelper.GetClientCursorPos(out pos_cursor) && web.Document != null && web.Document.Focused)
						{
							Point pos_element = new Point(pos_cursor.x, pos_cursor.y);
							HtmlElement el = web.Document.GetElementFromPoint(pos_element);
							
							// The caret is drawn only over an enabled element whose tag equals the
							// resource string, and only when that element is also the document's
							// active element.
							if (el != null && el.TagName == ResourceStrings.GetString167() && el.Enabled && web.Document.ActiveElement == el)
							{
								// Converts the cursor point from web-control coordinates to form
								// coordinates.
								pos_element =
									PointToClient(
										web.PointToScreen(pos_element));
								
								Rectangle ed = el.OffsetRectangle;
								
								// OffsetRectangle is relative to the offset parent, so the offsets
								// along the parent chain are added up. An element at (10,5) inside
								// a parent at (100,40) ends up at (110,45).
								while (el.OffsetParent != null)
								{
									ed.Location += new Size(el.OffsetParent.OffsetRectangle.Location);
									el = el.OffsetParent;
								}
								
								ed =
									RectangleToClient(
										web.RectangleToScreen(ed));
								
								// The caret takes the box height minus 6 px at the top and bottom.
								// For a 30 px box it is 18 px tall and starts 6 px below the top;
								// X stays at the mouse position.
								const int pad = 6;
								int pad_y = ed.Y + pad;
								int cursor_height = ed.Height - pad*2;
								
								pos_element.Y = pad_y;
								
								GraphicsHelper.DrawVerticalLine(graphics, pos_element, cursor_height);
							}
						}
					}
					catch(Exception)
					{
					}
				}
			}
			else
			{
				// With no download object, which is the case for a cached package, the download
				// counts as complete (1).
				float progress = _http_download != null ? _http_download.progress : 1;
				float launch_progress = Updater.GetProgress();
				
				// The download is weighted at 70% and the launch at 30%. Download 0.5 with launch
				// 0 gives 0.35; a finished download with launch 0.4 gives 0.82.
				float draw_target =
					progress * 0.7f +
					launch_progress * 0.3f;
				
				// Once the download is complete, the label text is replaced by a fixed resource
				// string.
				string message = progress >= 1 ? ResourceStrings.GetString159() : editbar_label_progress.Text;
				
				// The step is scaled by frame time, so the bar moves at the same speed whatever
				// the frame rate.
				_draw_progress =
					Mathf.LerpMin(
						_draw_progress,
						draw_target,
						deltaTime * 10,
						0.05f);
				
				graphics.DrawImage(AppResources.EditBar(), editbar_cursor_icon.Location);

				ProgressRenderer.DrawProgressBar(graphics, editbar_progress.Location, editbar_progress.Size, _draw_progress);

				GraphicsHelper.DrawTextWithShadow(graphics, message, editbar_label_progress.Font, editbar_label_progress.ForeColor, editbar_label_progress.Location, Color.White);
				// The label's text is used as a format string with the whole percentage at index
				// 0, so _draw_progress 0.82 fills in 82.
				GraphicsHelper.DrawTextWithShadow(graphics, string.Format(editbar_label_value.Text, (int)(_draw_progress * 100)), editbar_label_value.Font, editbar_label_value.ForeColor, editbar_label_value.Location, Color.White);
			}
		}
		
		//----------------------------------------------------------------------
		
		private void button_close_MouseEnter(object sender, EventArgs e)
		{
			// The hover handlers only swap a bitmap and force a redraw, because the layered image,
			// not the buttons, is what the user sees.
			_bi_close = AppResources.Close_entered();
			
			RenderLayeredImmediate();
		}

		private void button_close_MouseLeave(object sender, EventArgs e)
		{
			_bi_close = AppResources.Close();
			
			RenderLayeredImmediate();
		}

		private void button_minimize_MouseEnter(object sender, EventArgs e)
		{
			_bi_minimize = AppResources.Minimize_entered();
			
			RenderLayeredImmediate();
		}

		private void button_minimize_MouseLeave(object sender, EventArgs e)
		{
			_bi_minimize = AppResources.Minimize();
			
			RenderLayeredImmediate();
		}

		//----------------------------------------------------------------------

		private void button_minimize_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}

		private void button_close_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		//----------------------------------------------------------------------
		
		void CheckVersion()
		{
			// Time syncing starts here and is closed by TimeSync.SyncEnd with a server value when
			// the version response succeeds.
			TimeSync.SyncStart();
			
			Http.Get(Defines.URL_LAUNCHER_VER, VersionCompleted, 5000);
		}
		
		void CheckAccession()
		{
			Dictionary<string, string> postArg = new Dictionary<string, string>();
			
			Defines.SetCPDataToArg(ref postArg);
			
			Http.Post(Defines.URL_LAUNCHER_ACCESSION, postArg, AccessionCompleted, 5000);
		}
		
		void PostVerify()
		{
			Dictionary<string, string> postArg = new Dictionary<string, string>();
			
			// The token is added under its resource key before the shared CP data is merged in.
			postArg[ResourceStrings.GetString168()] = Defines.token;
			
			Defines.SetCPDataToArg(ref postArg);
			
			Http.Post(Defines.URL_VERIFY_POST, postArg, VerifyAccessionCompleted, 5000);
		}
		
		/// <summary>
		/// A non-empty alert means the request itself failed. OK on the dialog retries
		/// CheckVersion; Cancel ends the process, because ShowConfirmDialog quits by default.
		/// </summary>
		void VersionCompleted(string alert, string json)
		{
			RunOnUiThread(
				delegate
				{
					if (!string.IsNullOrEmpty(alert))
					{
						ShellHelper.ShowConfirmDialog(
							delegate { CheckVersion(); },
							ResourceStrings.GetString174(), alert);
					}
					else
					{
						Dictionary<string, object> jsonDict = Json.Deserialize(json) as Dictionary<string, object>;
						
						string result = DictionaryReader.GetString(jsonDict, ResourceStrings.GetString175());
						
						if (result == ResourceStrings.GetString176())
						{
							// Only a success result ends the time sync and moves the chain on to
							// the accession request.
							TimeSync.SyncEnd((uint)DictionaryReader.GetValue(jsonDict, ResourceStrings.GetString82()));
							CheckAccession();
						}
						else
						{
							string message = DictionaryReader.GetString(jsonDict, ResourceStrings.GetString177());
								
							ShellHelper.ShowConfirmDialog(
								delegate { CheckVersion(); },
								ResourceStrings.GetString174(), message);
						}
					}
				});
		}
		
		/// <summary>
		/// On success the users are stored first. With a token the chain goes on to verify; without
		/// one it loads the default page and starts the package check directly.
		/// </summary>
		void AccessionCompleted(string alert, string json_value)
		{
			RunOnUiThread(
				delegate
				{
					if (!string.IsNullOrEmpty(alert))
					{
						ShellHelper.ShowConfirmDialog(
							delegate { CheckAccession(); },
							ResourceStrings.GetString178(), alert);
					}
					else
					{
						Dictionary<string, object> jsonDict =
							Json.Deserialize(json_value) as Dictionary<string, object>;
						
						string result = DictionaryReader.GetString(jsonDict, ResourceStrings.GetString175());
						
						if (result == ResourceStrings.GetString176())
						{
							Dictionary<string, object> users =
								DictionaryReader.GetDict(jsonDict, ResourceStrings.GetString179());
							
							Defines.SetUsers(users);
							
							if (!string.IsNullOrEmpty(Defines.token))
							{
								PostVerify();
							}
							else
							{
								web.Navigate(Defines.URL_LAUNCHER_PREF);
								CheckPackageDownload();
							}
						}
						else
						{
							string message = DictionaryReader.GetString(jsonDict, ResourceStrings.GetString177());
							
							ShellHelper.ShowConfirmDialog(
								delegate { CheckAccession(); },
								ResourceStrings.GetString178(), message);
						}
					}
				});
		}
		
		/// <summary>
		/// A rejected verify still falls back to the default page, so both result branches reach
		/// CheckPackageDownload. Only a failed request stops the chain at the retry dialog.
		/// </summary>
		void VerifyAccessionCompleted(string alert, string json_value)
		{
			RunOnUiThread(
				delegate
				{
					if (!string.IsNullOrEmpty(alert))
					{
						ShellHelper.ShowConfirmDialog(
							delegate { PostVerify(); },
							ResourceStrings.GetString181(), alert);
					}
					else
					{
						Dictionary<string, object> jsonDict =
							Json.Deserialize(json_value) as Dictionary<string, object>;
						
						string result = DictionaryReader.GetString(jsonDict, ResourceStrings.GetString175());
						
						if (result == ResourceStrings.GetString176())
						{
							Dictionary<string, object> data =
								DictionaryReader.GetDict(jsonDict, ResourceStrings.GetString179());
							
							string news = DictionaryReader.GetString(data, ResourceStrings.GetString182());
							
							web.Navigate(news);
							CheckPackageDownload();
						}
						else
						{
							web.Navigate(Defines.URL_LAUNCHER_PREF);
							CheckPackageDownload();
						}
					}
				});
		}
		
		//----------------------------------------------------------------------
		
		public void CB_Call_Gamecenter(string key, string data)
		{
			// One key picks a target and switches to the loading view. The other reads a URL from
			// JSON and opens it through OpenTarget, which accepts only absolute http or https
			// URLs.
			if (key == ResourceStrings.GetString152())
			{
				Defines.target_name = data;
				
				SetState(PageState.Loading);
				
				// The package runs now only if the download has already finished; otherwise
				// DownloadComplete calls CheckRunGame again later.
				CheckRunGame();
			}
			else if (key == ResourceStrings.GetString153())
			{
				Dictionary<string, object> dict =
					Json.Deserialize(data) as Dictionary<string, object>;
				
				string url = DictionaryReader.GetString(dict, ResourceStrings.GetString154());
				
				if (!string.IsNullOrEmpty(url))
					ShellHelper.OpenTarget(url);
			}
		}
		
		//----------------------------------------------------------------------
		
		protected void CheckRunGame()
		{
			// When a launcher update exists, the file next to this executable is started and this
			// process exits, skipping the package.
			if (Defines.launcher_update_exists)
			{
				Updater.LaunchExisting(
					Path.GetDirectoryName(Application.ExecutablePath)
					+ ResourceStrings.GetString169());
			}
			else
			{
				// Both checks are needed because two callers race here: the page pick may come
				// before the download finishes, and DownloadComplete may fire before the pick.
				if (_is_download_complete && _state == PageState.Loading)
				{
					Updater.RunPackage(_local_file);
				}
			}
		}
		
		//----------------------------------------------------------------------
		
		protected void CheckPackageDownload()
		{
			// When a launcher update exists, no package download is started.
			if (Defines.launcher_update_exists)
			{
			}
			else
			{
				string package = Defines.target_name;
				string download_url = Defines.target_remote_url;
				// GetCachePath creates the package folder and throws ArgumentException if the
				// package name resolves outside the data directory.
				_local_file = Updater.GetCachePath(package);
				
				// A file whose hash matches the name skips the download and shows the bar as full.
				if (Updater.IsCached(package))
				{
					_draw_progress = 1.0f;
					_is_download_complete = true;
				}
				else
				{
					_draw_progress = 0.0f;
					_is_download_complete = false;
					
					// Each attempt gets a fresh HttpDownload, so a retry from the failure dialog
					// starts a new download instead of reusing the old one.
					_http_download = new HttpDownload();
					_http_download.eventComplete += DownloadComplete;
					
					_http_download.StartAsync(download_url, _local_file, package);
				}
			}
		}

		void DownloadComplete(bool success)
		{
			RunOnUiThread(
				delegate
				{
					if (success)
					{
						_is_download_complete = true;
						CheckRunGame();
					}
					else
					{
						// Shows the failed download's error text; OK restarts the whole cache
						// check.
						ShellHelper.ShowConfirmDialog(
							delegate { CheckPackageDownload(); },
							ResourceStrings.GetString180(), _http_download.error);
					}
				});
		}
		
		//----------------------------------------------------------------------

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		//----------------------------------------------------------------------
		
		private void InitializeComponent()
		{
			this.button_minimize = new System.Windows.Forms.Button();
			this.button_close = new System.Windows.Forms.Button();
			this.web = new System.Windows.Forms.WebBrowserExtended();
			this.editbar_label_progress = new System.Windows.Forms.Label();
			this.editbar_label_value = new System.Windows.Forms.Label();
			this.editbar_progress = new System.Windows.Forms.ProgressBar();
			this.editbar_cursor_icon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.editbar_cursor_icon)).BeginInit();
			this.SuspendLayout();
			// 
			// button_minimize
			// 
			this.button_minimize.BackgroundImage = AppResources.Minimize();
			this.button_minimize.Location = new System.Drawing.Point(756, 76);
			this.button_minimize.Name = ResourceStrings.GetString170();
			this.button_minimize.Size = new System.Drawing.Size(40, 40);
			this.button_minimize.TabIndex = 2;
			this.button_minimize.UseVisualStyleBackColor = true;
			this.button_minimize.Click += new System.EventHandler(this.button_minimize_Click);
			this.button_minimize.MouseEnter += new System.EventHandler(this.button_minimize_MouseEnter);
			this.button_minimize.MouseLeave += new System.EventHandler(this.button_minimize_MouseLeave);
			// 
			// button_close
			// 
			this.button_close.BackgroundImage = AppResources.Close();
			this.button_close.Location = new System.Drawing.Point(800, 48);
			this.button_close.Name = ResourceStrings.GetString171();
			this.button_close.Size = new System.Drawing.Size(44, 44);
			this.button_close.TabIndex = 3;
			this.button_close.UseVisualStyleBackColor = true;
			this.button_close.Click += new System.EventHandler(this.button_close_Click);
			this.button_close.MouseEnter += new System.EventHandler(this.button_close_MouseEnter);
			this.button_close.MouseLeave += new System.EventHandler(this.button_close_MouseLeave);
			// 
			// web
			// 
			this.web.IsWebBrowserContextMenuEnabled = false;
			this.web.Location = new System.Drawing.Point(350, 116);
			this.web.MinimumSize = new System.Drawing.Size(20, 20);
			this.web.Name = ResourceStrings.GetString155();
			this.web.ScrollBarsEnabled = false;
			this.web.Size = new System.Drawing.Size(390, 358);
			this.web.TabIndex = 4;
			// 
			// editbar_label_progress
			// 
			this.editbar_label_progress.AutoSize = true;
			this.editbar_label_progress.Font = new System.Drawing.Font(ResourceStrings.GetString161(), 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.editbar_label_progress.ForeColor = System.Drawing.Color.FromArgb(128, 64, 64);
			this.editbar_label_progress.Location = new System.Drawing.Point(377, 251);
			this.editbar_label_progress.Name = ResourceStrings.GetString162();
			this.editbar_label_progress.Size = new System.Drawing.Size(151, 14);
			this.editbar_label_progress.TabIndex = 6;
			this.editbar_label_progress.Text = ResourceStrings.GetString163();
			// 
			// editbar_label_value
			// 
			this.editbar_label_value.AutoSize = true;
			this.editbar_label_value.Font = new System.Drawing.Font(ResourceStrings.GetString161(), 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.editbar_label_value.ForeColor = System.Drawing.Color.FromArgb(128, 64, 64);
			this.editbar_label_value.Location = new System.Drawing.Point(599, 251);
			this.editbar_label_value.Name = ResourceStrings.GetString164();
			this.editbar_label_value.Size = new System.Drawing.Size(114, 14);
			this.editbar_label_value.TabIndex = 7;
			this.editbar_label_value.Text = ResourceStrings.GetString165();
			// 
			// editbar_progress
			// 
			this.editbar_progress.Location = new System.Drawing.Point(392, 221);
			this.editbar_progress.Name = ResourceStrings.GetString160();
			this.editbar_progress.Size = new System.Drawing.Size(306, 14);
			this.editbar_progress.TabIndex = 8;
			// 
			// editbar_cursor_icon
			// 
			this.editbar_cursor_icon.BackgroundImage = AppResources.EditBar();
			this.editbar_cursor_icon.Location = new System.Drawing.Point(350, 208);
			this.editbar_cursor_icon.Name = ResourceStrings.GetString172();
			this.editbar_cursor_icon.Size = new System.Drawing.Size(390, 40);
			this.editbar_cursor_icon.TabIndex = 9;
			this.editbar_cursor_icon.TabStop = false;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = AppResources.Background();
			this.ClientSize = new System.Drawing.Size(1004, 572);
			this.Controls.Add(this.editbar_progress);
			this.Controls.Add(this.editbar_cursor_icon);
			this.Controls.Add(this.editbar_label_value);
			this.Controls.Add(this.editbar_label_progress);
			this.Controls.Add(this.web);
			this.Controls.Add(this.button_minimize);
			this.Controls.Add(this.button_close);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = ResourceStrings.GetString173();
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.editbar_cursor_icon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
