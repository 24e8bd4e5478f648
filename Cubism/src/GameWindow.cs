/*
 * Hosts the game in a Windows Forms window and drives its frame loop. The constructor points the
 * FlatRedBall file paths at the startup folder, sizes the form and initializes FlatRedBall against
 * it; only after that can resize handling pass client-size changes to the engine. Run then creates
 * a MainCoordinator bound to this form and loops while the form exists, updating the engine and
 * coordinator and drawing only while this form is the active one. Exit disposes the form, which
 * ends the loop because IsDisposed and Created are tested on every pass.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using FlatRedBall;
using FlatRedBall.Gui;
using FlatRedBall.IO;
using FlatRedBall.Math.Geometry;

namespace Cubism
{
    public class GameWindow : System.Windows.Forms.Form
    {
        MainCoordinator mMainCoordinator;        

        private static Point TopLeftPixel;

        protected override void OnResize(EventArgs e)
        {
            OnResize(false);
        }
        
        protected void OnResize(bool forceResize)
        {
            // Nothing to update while the window is minimized.
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }

            // Client size changes go to FlatRedBall only once SpriteManager reports it is
            // initialized; the constructor sets Size before InitializeFlatRedBall, so a resize
            // event raised that early must not reach the engine.
            if (SpriteManager.IsInitialized)
            {
                FlatRedBallServices.ForceClientSizeUpdates();
            } // end of if (SpriteManager.IsInitialized)

        } // end of OnResize()

        void GameForm_Activated(object sender, EventArgs e)
        {
            FlatRedBallServices.Update();
            GuiManager.Cursor.ResetCursor();
            System.Windows.Forms.Cursor.Hide();
        }

        public void ExitMessage(Window callingWindow)
        {
            this.Exit();
        }

        public void Exit()
        {
            // The engine is flagged as exiting and the operating-system cursor, hidden on each
            // activation, is shown again before the form is disposed.
            SpriteManager.Exiting = true;
            System.Windows.Forms.Cursor.Show();
            this.Dispose();
        }

        public GameWindow()
        {
            InitializeComponent();

            FileManager.RelativeDirectory = System.Windows.Forms.Application.StartupPath + "/";
            FileManager.CurrentDirectory = FileManager.StartupPath;

            this.Size = SystemInformation.PrimaryMonitorMaximizedWindowSize;
            
            MinimizeBox = true;

            this.AllowDrop = true;

            Activated += new EventHandler(GameForm_Activated);
                        
            FlatRedBallServices.InitializeFlatRedBall(this);

            
            #region Set camera view fields

            SpriteManager.Camera.FixAspectRatioYConstant();            

            #endregion

            #region Set Gui Manager's cursor.

            TopLeftPixel.X = 0;
            TopLeftPixel.Y = 0;            
            #endregion

            OnResize(true);
            
        }






        public void SetFullScreenWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;            

            // Once the form is borderless and maximized, the camera's destination rectangle takes
            // the new client area so drawing covers it.
            SpriteManager.Camera.DestinationRectangle = this.ClientRectangle;
            this.Focus();
        }

        public void SetWindowedMode()
        {
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Size = new System.Drawing.Size(780, 585);
            WindowState = FormWindowState.Normal;
            
            SpriteManager.Camera.DestinationRectangle = this.ClientRectangle;
            this.Focus();
        }

        /// <summary>
        /// Implements the main game loop.
        /// </summary>
        public void Run()
        {
            this.Show();
            this.Activate();

            #region Initialize the MainCoordinator

            mMainCoordinator = new MainCoordinator();
            mMainCoordinator.Initialize(this);

            #endregion

            // While another window is active, each pass sleeps 500 ms and only pumps messages, so
            // nothing is updated or drawn in the background.
            while ((this.IsDisposed == false) && (this.Created))
            {
                if (Form.ActiveForm != this)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                }
                else if (Form.ActiveForm == this)
                {
                    FrameUpdate();

                    // Coordinator logic runs after the engine update of the same frame and before
                    // drawing.
                    mMainCoordinator.Update();

                    //In case the user closes the program the form
                    //will no longer be created.
                    if (this.Created == false)
                    {
                        return;
                    }
                    Draw();


                    Application.DoEvents();
                }
            }
        }

        public virtual void FrameUpdate()
        {
            FlatRedBallServices.Update();
        }

        private void Draw()
        {
            FlatRedBallServices.Draw();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GameWindow));
            this.SuspendLayout();
            // 
            // GameWindow
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(284, 185);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GameWindow";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cubism";
            this.ResumeLayout(false);

        }
    }
}
