/*
 * Lets the player type a new profile name, checks it, and creates and activates the profile. The
 * constructor builds a title bar, a name-field background, a placeholder button and OK/Cancel
 * buttons. OnGUI then draws an IMGUI text field over the background each frame and copies the
 * upper-cased input into m_profileName. Pressing OK, or Enter in the RunMode.Steam mode, runs
 * IsValidProfileName. A failed check shows a localized message in the title bar, and Update hides
 * it after four seconds. Update also raises the field when the touch keyboard would cover it,
 * always starting from the position saved at construction.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;


class CreateProfileMenu : Menu
{
   #region Fields
    /// <summary>
    /// Background position captured at the end of the constructor. RepositionToAvoidKeyboard resets
    /// to it before each shift, so the shifts never add up across frames.
    /// </summary>
    private Vector2 m_basePosition;
    /// <summary>
    /// Seconds left before the validation message in the title bar is hidden. OnOKButtonClicked
    /// sets it to 4 and Update counts it down.
    /// </summary>
    private float m_timeLeftToShowMessage;
    /// <summary>
    /// Current text of the name field, always stored upper-cased; it stays empty until the player
    /// types.
    /// </summary>
    private string m_profileName;
    /// <summary>
    /// Localized placeholder shown in m_inputBox until OnGUI clears it.
    /// </summary>
    private readonly string m_createProfileString;

   // Menu items
   private UIButton m_inputBox;
   private UIButton m_okButton;
   private UIButton m_cancelButton;
   private UILabel m_titleBar;
   private UILabel m_inputBoxBackground;
   #endregion

   #region Construction
   public CreateProfileMenu(MenuController menuController, Menu parentMenu)
       : base(menuController, parentMenu, LocalizedStringID.Profiles)
   {
      m_profileName = String.Empty;
      m_createProfileString = MenuController.LanguageManager.GetLocalizedString(LocalizedStringID.Enter_Name);

      m_titleBar = new UILabel(0, 0, 90f, ManagedTextureID.MainMenuBottomBar, menuController.UIManager);
      m_titleBar.Origin = OriginType.TopLeft;
      m_titleBar.TextSkin = UISkins.ChineseRocksNormal;
      m_titleBar.TextColour = Color.grey;
      m_titleBar.Enabled = true;
      m_titleBar.SetSize(menuController.UIManager.UIWidth, 98);
      // The text rect covers the whole label, so validation messages are laid out across the
      // full-width bar.
      m_titleBar.TextRect = new Rect(0, 0, m_titleBar.Width, m_titleBar.Height);

      m_inputBoxBackground = new UILabel(0, 0, 72f, ManagedTextureID.enterNameBackground, MenuController.UIManager);
      m_inputBoxBackground.Origin = OriginType.TopLeft;
      m_inputBoxBackground.Enabled = true;
      m_inputBoxBackground.SetSize(menuController.UIManager.UIWidth, m_inputBoxBackground.Height);
      m_inputBoxBackground.SetScreenCentrePosition();
      
      m_inputBox = new UIButton(0, 0, 70, ManagedTextureID.enterName, MenuController.UIManager);
      m_inputBox.Origin = OriginType.TopLeft;
      m_inputBox.Text = m_createProfileString;
      m_inputBox.TextSkin = UISkins.BigSkin;
      m_inputBox.TextColour = Color.white;
      m_inputBox.TextBorder = true;
      m_inputBox.Enabled = true;
      m_inputBox.SetScreenCentrePosition();
      // Centres the placeholder vertically inside the background. For example, a background at Y
      // 300 with height 100 and a button of height 60 gives 300 + (100 - 60) * 0.5 = 320.
      m_inputBox.Y = m_inputBoxBackground.Y + (m_inputBoxBackground.Height - m_inputBox.Height) * 0.5f;

      // With no parent menu, OK uses the accept texture, and a successful OK leads to the first
      // tutorial level. With a parent menu it uses the save-and-exit texture.
      var okButtonTexture = Parent == null ? ManagedTextureID.menu_accept : ManagedTextureID.menu_saveAndexit;
      m_okButton = new UIButton(0, menuController.UIManager.UIWindowRect.yMin, 70, okButtonTexture, MenuController.UIManager);
      m_okButton.Origin = OriginType.BottomRight;
      // Both buttons start disabled; the Enabled setter turns them on together with the menu.
      m_okButton.Enabled = false;
      m_okButton.ClickedSound = menuController.MenuTuningValues.AnyMenuAcceptButtonSound;
      m_okButton.ClickedSoundVolume = menuController.MenuTuningValues.AnyMenuAcceptButtonSoundVolume;
      m_okButton.OnClicked += OnOKButtonClicked;
      
      m_cancelButton = new UIButton(0, 0, 70, ManagedTextureID.menu_cancel, MenuController.UIManager);
      m_cancelButton.Origin = OriginType.BottomLeft;
      m_cancelButton.Enabled = false;
      m_cancelButton.ClickedSound = menuController.MenuTuningValues.AnyMenuCancelButtonSound;
      m_cancelButton.ClickedSoundVolume = menuController.MenuTuningValues.AnyMenuCancelButtonSoundVolume;
      m_cancelButton.OnClicked += OnCancelButtonClicked;

      m_basePosition = m_inputBoxBackground.Position;
   }

    #endregion

    #region Overrides

    public override void OnEscape()
    {
        // Escape is ignored while no profile exists, so the player cannot leave without creating
        // one.
        if (ProfileManager.HasProfiles)
        {
            base.OnEscape();
        }
    }
    
    public override bool Enabled
   { 
      set
      {
         base.Enabled = value;

         // Enable menu items
         m_inputBox.Enabled = value;
         m_inputBoxBackground.Enabled = value;
         m_okButton.Enabled = value;
         m_titleBar.Enabled = false;
         // Cancel is only available when there is already an active profile to fall back on.
         m_cancelButton.Enabled = value && ProfileManager.ActivePlayerProfile != null;

         EnableBackButton(false);

      }
   }

   public override void Destroy()
   {
      m_inputBox.Destroy();
      m_inputBox = null;

      m_inputBoxBackground.Destroy();
      m_inputBoxBackground = null;

      m_okButton.Destroy();
      m_okButton = null;

      m_cancelButton.Destroy();
      m_cancelButton = null;

      m_titleBar.Destroy();
      m_titleBar = null;



      base.Destroy();
   }

   public override Menu Copy()
   {
      // Builds a fresh instance with the same controller and parent, and leaves it disabled.
      return new CreateProfileMenu(MenuController, Parent) { Enabled = false };
   }

   /// <summary>
   /// Overridden from Menu.
   /// </summary>
   public override void OnGUI()
   {
      // catch ENTER key as an OK press on Steam
      if (RunMode == RunMode.Steam && Event.current.type == EventType.KeyUp &&
          (Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter))
      {
         // Passes a null element and a zero position, which OnOKButtonClicked does not read.
         OnOKButtonClicked(null, Vector2.zero);
      }
      else
      {

          GUI.skin = UISkins.BigSkin.Skin;

          // Naming the field lets GetNameOfFocusedControl report a non-empty name once the field
          // has focus.
          GUI.SetNextControlName("ProfileNameField");

          // The background rect is relative to the UI window, so the window origin is added and
          // UIScale is applied to get the field's screen rect.
          var rect = new Rect(
              MenuController.UIManager.UIWindowRect.x + m_inputBoxBackground.X,
              MenuController.UIManager.UIWindowRect.y + m_inputBoxBackground.Y,
              m_inputBoxBackground.Width,
              m_inputBoxBackground.Height);
         rect = rect.Scale(MenuController.UIManager.UIScale);

         // Limits input to 12 characters and upper-cases it, so every validated name is upper
         // case.
         string textEntered = GUI.TextField(rect, m_profileName, 12).ToUpper();
         var focusedControl = GUI.GetNameOfFocusedControl();

         //Make the box appear with text "Profile Name" only when it is empty and not selected
         if (focusedControl != string.Empty)
         {
             m_inputBox.Text = string.Empty;
         }

         if (textEntered != m_profileName)
         {
            //Reset the toast if the text has changed
            m_inputBox.Text = m_titleBar.Text = string.Empty;
            m_profileName = textEntered;
         }
      }
   }
    #endregion

    #region Profile Name Validation

   /// <summary>
   /// Returns false with the ID of the first rule that fails: empty, only spaces, any character
   /// other than ASCII letters, digits and space, or a name that already exists. For example,
   /// "AB-1" fails at the regex with WrongCharactersProfile.
   /// </summary>
   private static bool IsValidProfileName(string name, out LocalizedStringID errorMessageID)
   {
      errorMessageID = LocalizedStringID.None;
      
      if (name.Length == 0)
      {
         errorMessageID = LocalizedStringID.WrongCharactersProfile;
         return false;
      }

      int spaceCount = 0;
      foreach(char c in name)
      {
         if (c == ' ')
         {
            ++spaceCount;
         }  
      }
      // Catches names made only of spaces. For example, "   " gives spaceCount 3, which equals its
      // Length of 3.
      if (spaceCount == name.Length)
      {
         errorMessageID = LocalizedStringID.WrongCharactersProfile;
         return false;
      }

      Match match = Regex.Match(name, @"[^a-zA-Z0-9\ ]");
      if (match.Success)
      {
         errorMessageID = LocalizedStringID.WrongCharactersProfile;
         return false;
      }

      if (ProfileManager.ProfileExists(name))
      {
         errorMessageID = LocalizedStringID.SameProfileName;
         return false;
      }

      return true;
   }
   
    #endregion

    #region Callbacks
   private void OnOKButtonClicked(UIElement element, Vector2 position)
   {
      LocalizedStringID invalidNameStringID;
      if (!IsValidProfileName(m_profileName, out invalidNameStringID))
      {
         if (invalidNameStringID != LocalizedStringID.None)
         {
            m_titleBar.Text = MenuController.LanguageManager.GetLocalizedString(invalidNameStringID);
            m_titleBar.Enabled = true;
            // Hides the menu's own title while the error text shows; Update restores it when the
            // timer runs out.
            EnableTitleBar = false;
            m_timeLeftToShowMessage = 4f;
         }
         return;
      }

       //Create a profile, activate it and save it with the default values
       ProfileManager.CreateProfile(m_profileName);
       ProfileManager.ActivateProfile(m_profileName);
       
       // There are three exits. From the first-time setup level named here the game loads the
       // title menu, with any other parent it goes back, and with no parent it starts the first
       // tutorial level.
       if (Parent != null && Application.loadedLevelName == "kindle_first_time_setup")
       {
           MenuController.LoadLevel("title_menu");
       }
       else if (Parent != null)
       {
           Back(); //This will bring me back to whereever I was (Main Menu or options) after my first profile.
       }
       else
       {
           MenuController.LoadLevel(Main.TutorialLevelNames[0]);
       }
   }

   private void OnCancelButtonClicked(UIElement element, Vector2 position)
   {
      Back();
   }
    
    #endregion

   public override void Update(float deltaTime)
   {
      // Repositioning runs before the timer. Because the timer branch only runs while the value is
      // above zero, the title is restored only once per message.
      RepositionToAvoidKeyboard();

      if (m_timeLeftToShowMessage > 0)
      {
         m_timeLeftToShowMessage -= deltaTime;
         if (m_timeLeftToShowMessage <= 0)
         {
            m_titleBar.Enabled = false;
            EnableTitleBar = true;
         }
      }
      base.Update(deltaTime);
   }

   private void RepositionToAvoidKeyboard()
   {
      if (TouchScreenKeyboard.visible)
      {
         var scale = LevelBase.TheLevelBase.UIManager.UIScale;
         
         // shift the background box up to ensure it's visible

         m_inputBoxBackground.Position = m_basePosition;

         // When Screen.height - area.y is smaller than the scaled bottom of the background, the
         // background moves up until its bottom meets that limit, but never above the title bar's
         // scaled bottom. The result is divided by scale to get back to UI units. For example,
         // with height 1000, area.y 400, background Y 500, height 200 and scale 1, 600 < 700, so Y
         // becomes max(title bottom, 400).
         if (Screen.height - TouchScreenKeyboard.area.y < (m_inputBoxBackground.Y + m_inputBoxBackground.Height) * scale)
         {
             m_inputBoxBackground.Y = Mathf.Max( (m_titleBar.Y + m_titleBar.Height) * scale,  Screen.height - TouchScreenKeyboard.area.y - m_inputBoxBackground.Height*scale) * (1.0f/ scale );
         }
         // and move the text box just the same amount
         m_inputBox.Y = m_inputBoxBackground.Y + (m_inputBoxBackground.Height - m_inputBox.Height) * 0.5f;
      }
   }
}
