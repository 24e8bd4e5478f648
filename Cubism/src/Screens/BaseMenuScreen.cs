using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;

using Cubism.DataClasses;
using Cubism.HelperClasses;

namespace Cubism.Screens
{
	internal class BaseMenuScreen : Screen
	{
		protected string mMenuTitle;
		private FlatRedBall.Graphics.Layer[] mTextLayers;
		protected FlatRedBall.Graphics.Text[] mOptionTexts;

		protected string[] mMenuOptionsArr;
		protected int mCurrentIndex;
		private bool mAllLinesFitOnScreen = true;
		private bool mbMarkChosenOption = true;
		private FlatRedBall.Sprite msprMenuBackground;
		/// <summary>
		/// Overwritten on the first Activity call, before either movement check reads it.
		/// </summary>
		private int mMouseY = 10000;

		public BaseMenuScreen(string scnFileName, string contentManagerName) : base (scnFileName, contentManagerName)
		{
			msprMenuBackground = SpriteManager.AddSprite(GameRepository.TEXTURE_MENU_BACKGROUND);
			SharedFunctions.CameraToDefaultLocation();
			SharedFunctions.SetBackground(msprMenuBackground, false);
		}

		protected void Init(int nHighlightedIndex, bool bMarkChosenOption)
		{
			mbMarkChosenOption = bMarkChosenOption;
			Init(nHighlightedIndex);
		}

		protected void Init(int nHighlightedIndex)
		{
			int nArrayCount = mMenuOptionsArr.Length;  //text array will be 2 entries longer for the title and a blank line after
			mOptionTexts = new Text[nArrayCount + 2];
			mTextLayers = new FlatRedBall.Graphics.Layer[nArrayCount + 2];
			// Fewer than 8 lines means at most 5 options; longer menus scroll instead.
			mAllLinesFitOnScreen = (nArrayCount + 2) < 8;

			for (int i = 0; i < (nArrayCount + 2) ; i++)
			{
				mTextLayers[i] = SpriteManager.AddLayer();
				if (i == 0) 
				{
					mOptionTexts[i] = TextManager.AddText(mMenuTitle, mTextLayers[i]);
				}
				else if (i == 1)
					mOptionTexts[i] = TextManager.AddText("", mTextLayers[i]);
				else
				{
					//We'll use try/catch because not all fonts contain all characters and the menu string might contain special characters
					try
					{
						mOptionTexts[i] = TextManager.AddText(mMenuOptionsArr[i-2], mTextLayers[i]);
					}
					catch (Exception ex)
					{
						ErrorHandler.HandleError(ex);
						//If the string holds the arrow character ("["), keep it in the replacement text
						if (mMenuOptionsArr[i-2].Contains("["))	
							mOptionTexts[i] = TextManager.AddText("[?????]", mTextLayers[i]);	
						else
							mOptionTexts[i] = TextManager.AddText("?????", mTextLayers[i]);	
					}
				}

				mOptionTexts[i].Scale = 1.5F;
				mOptionTexts[i].Spacing = 1.5F;
				mOptionTexts[i].X = 0F;
				if (mAllLinesFitOnScreen)
					mOptionTexts[i].Y = ((nArrayCount + 2) * 2) - (i * 4);
				else
					mOptionTexts[i].Y = 14-(i*4);   
				mOptionTexts[i].HorizontalAlignment = FlatRedBall.Graphics.HorizontalAlignment.Center;
				mOptionTexts[i].Font = GameRepository.BITMAP_FONT;
			}

			mCurrentIndex = nHighlightedIndex;
			if (mbMarkChosenOption)
				mOptionTexts[mCurrentIndex+2].Red = 0.0F;	

			mOptionTexts[0].Scale = 2.0F;
			mOptionTexts[0].Spacing = 2.0F;
			mOptionTexts[0].Blue = 0.0F;
			mOptionTexts[0].Green = 0.0F;

		}

		public override void SetReferenceToMainCoordinator(MainCoordinator pMainCoordinator)
		{
			base.SetReferenceToMainCoordinator(pMainCoordinator);
		}

		public override void  Destroy()
		{
 			DeleteGraphics();
			base.Destroy();
		}

		private void DeleteGraphics()
		{
			int nArrayCount = mOptionTexts.Length;
			for (int nIndex = 0; nIndex < nArrayCount; nIndex++)
			{
				// Layers and texts were created in pairs, so both arrays have the same length.
				SpriteManager.RemoveLayer(mTextLayers[nIndex]);
				TextManager.RemoveText(mOptionTexts[nIndex]);
			}
			SpriteManager.RemoveSprite(msprMenuBackground);
		}

		protected void RefreshMenu()
		{
			mCurrentIndex = 0;
			DeleteGraphics();
			msprMenuBackground = SpriteManager.AddSprite(GameRepository.TEXTURE_MENU_BACKGROUND);
			SharedFunctions.SetBackground(msprMenuBackground, false);
			Init(0);
		}

		#region Menu logic
		public override void  Activity (bool firstTimeCalled)
		{
			//Setting mMouseY here is just a fud.  At this point in the game, the window should be loaded.  
			//However, setting it before the screen is loaded may mean that the Mouse.Y value is corrupt.
			if (firstTimeCalled)
			{
				mMouseY = FlatRedBall.Input.InputManager.Mouse.Y;
			}

			//Don't do menu logic if we have not loaded a menu properly
			if ((mMenuOptionsArr != null) && (mMenuOptionsArr.Length > 0))
			{

				//Spin the currently highlighted menu item
				AdjustMenuItemSpin(mCurrentIndex+2);
					
				// Look for any reason to change the current highlighted menu item.
				// We'll account for mouse based system too, on the 'else' below
				if (UserMovedUp() && (mCurrentIndex > 0))
				{
					ChangeFocusedOption(mCurrentIndex, mCurrentIndex - 1);
				}
				else if (UserMovedDown() &&  (mCurrentIndex < (mOptionTexts.Length - 3)))
				{
					ChangeFocusedOption(mCurrentIndex, mCurrentIndex + 1);
				}

				if (InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Space) 
					|| InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Return)
					|| (InputManager.Mouse.ButtonReleased(Mouse.MouseButtons.LeftButton)   && InputManager.Mouse.IsInGameWindow() && (!firstTimeCalled))   )
				{
					OptionSelected();
				}
				else if (InputManager.Keyboard.KeyPushed(Microsoft.DirectX.DirectInput.Key.Escape))
				{
					EscapePressed();
				}
				else if (InputManager.Keyboard.KeyPushed(Microsoft.DirectX.DirectInput.Key.Back))
				{
					BackspacePressed();
				}
			}

			//Call the Screen activity 
			base.Activity(firstTimeCalled);
		}
		private void AdjustMenuItemSpin(int pIndex)
		{
			if (mbMarkChosenOption)
			{
				// Spins at 150 degrees per second, scaled by frame time.
				mOptionTexts[pIndex].RotationY = mOptionTexts[pIndex].RotationY + SharedFunctions.ConvertDegreesToRadians(150)*TimeManager.SecondDifference ;

				// Jumps from 90 to 270 degrees, skipping the half turn where the text faces away.
				if ((mOptionTexts[pIndex].RotationY >= SharedFunctions.ConvertDegreesToRadians(90))
					 && (mOptionTexts[pIndex].RotationY < SharedFunctions.ConvertDegreesToRadians(270)))
						 mOptionTexts[pIndex].RotationY = SharedFunctions.ConvertDegreesToRadians(270);
			}
		}

		private bool UserMovedUp()
		{
			if (InputManager.Keyboard.KeyPushed(Microsoft.DirectX.DirectInput.Key.UpArrow))
				return true;
			else
				if (FlatRedBall.Input.InputManager.Mouse.Y < mMouseY - 20)
			{
				mMouseY =FlatRedBall.Input.InputManager.Mouse.Y;
				return true;
			}
			return false;
		}
		private bool UserMovedDown()
		{
			if (InputManager.Keyboard.KeyPushed(Microsoft.DirectX.DirectInput.Key.DownArrow))  
				return true;
			else
				if (FlatRedBall.Input.InputManager.Mouse.Y > mMouseY + 20)
			{
				mMouseY =FlatRedBall.Input.InputManager.Mouse.Y;
				return true;
			}
			return false;
		}

		protected void ChangeFocusedOption(int pPreviousOption, int pNewOption)
		{
			//Add offset because menu items begin on the third line after the menu title and a blank line
			pPreviousOption += 2;
			// Converts option indexes to text line indexes.
			pNewOption += 2;
			if (mbMarkChosenOption)
			{
				mOptionTexts[pPreviousOption].RotationY = 0.0F;
				mOptionTexts[pPreviousOption].RotationYVelocity = 0.0F;
				mOptionTexts[pPreviousOption].Red = 255.0F;
				mOptionTexts[pNewOption].Red = 0.0F;
			}

			if (!mAllLinesFitOnScreen)
			{
				int nArrayCount = mOptionTexts.Length;

				// The camera distance divided by 100 scales the camera's edge to the text's depth.
				float MoveTextCorrectionElement =  Math.Abs((SpriteManager.Camera.Z - mOptionTexts[0].Z)/100) ;
			
								
				// Moving to the first option restores the top layout instead of scrolling.
				if (pNewOption <= 2) //if we're going to page 1, return the text to page 1 config
				{
					for (int i = 0; i < nArrayCount; i++)
					{
						mOptionTexts[i].Y = 14-(i*4);
					}
				}
				else
				{
					// Moving down onto a line below the bottom edge shifts every line up one step.
					if ((pPreviousOption < pNewOption)  && mOptionTexts[pNewOption].Y < ((-SpriteManager.Camera.YEdge)*MoveTextCorrectionElement)  )
					{
						for (int i = 0; i < nArrayCount; i++)
						{
							mOptionTexts[i].Y = mOptionTexts[i].Y + 4;
						}
					}
					// Moving up onto a line above the top edge shifts every line down one step.
					if ((pPreviousOption > pNewOption)  && mOptionTexts[pNewOption].Y > (SpriteManager.Camera.YEdge*MoveTextCorrectionElement) )
					{
						for (int i = 0; i < nArrayCount; i++)
						{
							mOptionTexts[i].Y = mOptionTexts[i].Y - 4;
						}
					}
				}
			}	
			// Stored back without the title offset.
			mCurrentIndex = pNewOption - 2;		
		}

		protected virtual void OptionSelected()
		{
			//Do nothing.  Implementing classes will do specific stuff if they want to
		}
		protected virtual void EscapePressed()
		{
			//Do nothing
		}
		protected virtual void BackspacePressed()
		{
			//Do nothing
		}
		#endregion


	}
}
