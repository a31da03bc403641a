/*
 * Shows a scrolling letter between levels. Start lays out the localized letter text on a
 * background label, plays ambience and an optional voice-over, and sets up a next button that
 * loads LevelToLoadAfterLetter. Public statics choose the text, the audio resource paths and the
 * level that follows. While the voice-over plays, Update scrolls the text in step with its
 * progress. Any primary-finger event from InputHandler stops that and switches to manual scrolling
 * with inertia, kept between limits that OnGUI measures on its first pass. OnGUI also paints the
 * top texture, masks over both ends of the text, and a centred image.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using UnityEngine;

public class LetterScreen : LevelBase
{
    public const string LetterLevelName = "EmptyLetter";
    
    /// <summary>
    /// Level loaded by OnNextButtonClicked; its localized name is also shown while that level
    /// loads.
    /// </summary>
    public static string LevelToLoadAfterLetter;
    public static LocalizedStoryStringID           LetterTextStringID    = LocalizedStoryStringID.Chap1_10_letter;
    /// <summary>
    /// Resources path. Start sets no voice-over clip when nothing loads from it, and then automatic
    /// scrolling never starts.
    /// </summary>
    public static string VoiceOverResourceName        = "Audio/LetterVoiceOvers/Chap1_10_voiceover";
    /// <summary>
    /// Resources path; Start skips ambience entirely when it is null.
    /// </summary>
    public static string AmbienceResourceName         = "Audio/Ambiences/TWD_AMBIENCE_01_MXD";
    /// <summary>
    /// Update counts this down with the capped frame time and enables the next button once it
    /// reaches zero.
    /// </summary>
    private       float  m_showContinueButtonDelay    = 3.0f; //If the next button is clicked too quickly the VO will skip on some devices that cannot handle this at startup.

    //Serialized Fields
    public Texture PlayerMonTexture;
    public Texture LetterMaskTexture;
    public Texture LetterTopTextureNonPC;
    public AudioClip AcceptButtonSound;
    public float AcceptButtonSoundVolume;
    
    //Instance Variables
    private UILabel m_letterBackgroundLabel;
    private UILabel m_upLabel;
    private UILabel m_downLabel;
    private UIButton m_nextButton;
    /// <summary>
    /// Last primary-finger position, used to turn FingerMove events into deltas.
    /// </summary>
    private Vector2 m_previousFingerPosition;
    /// <summary>
    /// Scroll speed in UI units per second from the last input; Update reduces it through the
    /// inertia step.
    /// </summary>
    private float m_scrollSpeed;
    /// <summary>
    /// Inertia progress. Input resets it to 0 and Update raises it by 2 per second. Inertia applies
    /// only while it is above 0, and the Lerp reaches zero speed at 1, which is half a second after
    /// the input.
    /// </summary>
    private float m_inertiaTime;
    /// <summary>
    /// Text rect Y with the letter at its start. Start fixes it below the top texture and the
    /// padded mask.
    /// </summary>
    private float m_maximumYPositionTextRect;
    /// <summary>
    /// Text rect Y with the letter at its end. OnGUI sets it once it has measured the text height;
    /// scrolling forward lowers Y toward it.
    /// </summary>
    private float m_minimumYPositionTextRect;
    private bool m_nextButtonClicked;
    /// <summary>
    /// Mask height in texture pixels with 30% padding; for example, 100 becomes 130.
    /// </summary>
    private int m_stretchedMaskTextureHeight;
    private AudioClip m_voiceover;
    private AudioClip m_ambience;
    private AudioSource m_voiceoverAudioSource;
    /// <summary>
    /// Voice-over seconds counted by Update with the capped frame time, not read from the audio
    /// source.
    /// </summary>
    private float m_timeIntoVoiceOver;
    private bool m_automaticScroll;
    /// <summary>
    /// Set once OnGUI has measured the text, so the measurement runs a single time.
    /// </summary>
    private bool m_calculatedHeight;
    private Texture m_letterTopTexture;
    private PCAssetValues m_pcAssetValues;
    
    
    /// <summary>
    /// True for every run mode except Mobile. It selects the PC assets, the fixed-width centred UI
    /// rect and the wider padding.
    /// </summary>
    private static bool NarrowPresentation
    {
        get
        {
            return RunMode != RunMode.Mobile;
        }
    }

    protected override void Awake()
    {
        try
        {
			base.Awake();
			m_pcAssetValues = GetComponent<PCAssetValues>();
        
			if (NarrowPresentation)
			{
                // fine-grained adjustments here
                m_uiScale = 1.0f;
			    // Lowers the UI scale only when the screen is narrower than the PC background. For
			    // example, an 800-pixel screen and a 1280-wide background give 0.625; wider
			    // screens keep 1.
			    float width = m_pcAssetValues.LetterBackgroundPC.width; if(Screen.width < width) m_uiScale = Screen.width/width; 
			}
        
			m_inputCollector.AddHandler(InputHandler, 0);
        }
        catch (Exception e)
        {
           // Passes the exception to SaveException, then rethrows so the failure still propagates;
           // Start and Update do the same.
           SaveException(e);
           throw;
        }
	}

    protected override void Start()
    {
        try
        {
           base.Start();
        
            //Starting Volumes
           MasterVolume = 1.0f;
           
           if (m_ambientAudioSource != null)
           {
               // Ambience starts silent and gets its volume from AmbientVolume in Update each
               // frame.
               m_ambientAudioSource.volume = 0f;
           }
        
            m_nextButtonClicked = false;
        
            string letterText = AddSpacingToParagraphs(LanguageManager.GetLocalizedString(LetterTextStringID));

            m_stretchedMaskTextureHeight = Mathf.RoundToInt(LetterMaskTexture.height * 1.3f); //Slight padding at top and bottom

            //Letter Scroll
            if (!NarrowPresentation)
            {
                m_letterBackgroundLabel = new UILabel(0f, 0f, 90f, ManagedTextureID.letter_background, UIManager);
                m_letterTopTexture = LetterTopTextureNonPC;
            }
            else
            {   
                m_letterBackgroundLabel = new UILabel(0f, 0f, 90f, m_pcAssetValues.LetterBackgroundPC, false, UIManager);            
                m_letterTopTexture = m_pcAssetValues.LetterTopTexturePC;
            }
            m_letterBackgroundLabel.Origin = OriginType.TopLeft;
           
            m_letterBackgroundLabel.Text = letterText;
            m_letterBackgroundLabel.TextSkin = UISkins.LetterSkin;
            m_letterBackgroundLabel.TextColour = Color.black;
            m_letterBackgroundLabel.TextAnchor = TextAnchor.UpperLeft;
            m_letterBackgroundLabel.Enabled = true;
            m_letterBackgroundLabel.ScaleAxisPriority = UIManager.ScaleAxisPriority.X;
            float letterPaddingPercentage = NarrowPresentation ? 0.15f : 0.05f;
            // The text starts below the top texture and the padded mask, so its first line is
            // clear of the top decoration.
            m_maximumYPositionTextRect = m_letterTopTexture.height + m_stretchedMaskTextureHeight;
            var letterPaddingPixels = UIManager.UIWidth * letterPaddingPercentage;
            // Side padding is 15% of the UI width in narrow mode and 5% otherwise. The text width
            // leaves out two paddings in narrow mode and three otherwise. For example, a UI width
            // of 1000 in narrow mode gives padding 150 and text width 700.
            var lettersX = UIManager.UIWidth - letterPaddingPixels * (NarrowPresentation ? 2 : 3);
            // In narrow mode the background keeps its own size unless the screen is taller than
            // it; otherwise it fills the UI.
            if (!NarrowPresentation || Screen.height > m_letterBackgroundLabel.Height)
            {
                m_letterBackgroundLabel.SetSize(UIManager.UIWidth, UIManager.UIHeight);
            }
            // A height of five UI heights is only provisional; OnGUI replaces it with the measured
            // text height.
            m_letterBackgroundLabel.TextRect = new Rect(letterPaddingPixels, m_maximumYPositionTextRect, lettersX, UIManager.UIHeight * 5.0f);
           
            var acceptButtonX = NarrowPresentation ? 80f : 0f;
            m_nextButton = new UIButton(acceptButtonX, 10.0f, 80, ManagedTextureID.letter_next, UIManager);
            m_nextButton.Origin = OriginType.BottomRight;
            m_nextButton.ClickedSound = AcceptButtonSound;
            m_nextButton.ClickedSoundVolume = AcceptButtonSoundVolume;
            m_nextButton.OnClicked += OnNextButtonClicked;
        
            float scrollLabelY = m_maximumYPositionTextRect;
            var letterButtonX = NarrowPresentation ? 95f : 5f;
            m_upLabel = new UILabel(letterButtonX, scrollLabelY , 80.0f, ManagedTextureID.Letter_scrollUp, UIManager);
            m_upLabel.Origin = OriginType.TopRight;
            // The text starts at its top position, so only the down hint shows at first;
            // ScrollText updates both hints from then on.
            m_upLabel.Enabled = false;
           
            m_downLabel = new UILabel(letterButtonX, m_nextButton.Height + 30.0f, 80.0f, ManagedTextureID.letter_scrollDown, UIManager);
            m_downLabel.Origin = OriginType.BottomRight;
            m_downLabel.Enabled = true;

            //Ambient Sound
            if (AmbienceResourceName != null)
            {
                m_ambience = Resources.Load(AmbienceResourceName, typeof(AudioClip)) as AudioClip;
           
                if (m_ambience != null && m_ambientAudioSource != null)
                {
                    m_ambientAudioSource.clip = m_ambience;
                    m_ambientAudioSource.Play();
                }
            }

            //Voiceover
            var voiceOverPlayer = GameObject.Find("VoiceOverPlayer");
            if (voiceOverPlayer != null)
            {
                m_voiceoverAudioSource = voiceOverPlayer.audio;
                // The voice-over also starts silent and gets VoiceOverVolume in Update. Priority 0
                // is the highest AudioSource priority.
                m_voiceoverAudioSource.volume = 0f;
                m_voiceoverAudioSource.priority = 0;
                m_voiceover = Resources.Load(VoiceOverResourceName, typeof(AudioClip)) as AudioClip;
                if (m_voiceover != null)
                {
                    m_voiceoverAudioSource.clip = m_voiceover;
                    m_voiceoverAudioSource.Play();
                    // Automatic scrolling is turned on only when a voice-over clip actually loaded
                    // and started.
                    m_automaticScroll = true;
                }
            }
        }
        catch (Exception e)
        {
           SaveException(e);
           throw;
        }
	}

    protected override void Update()
    {
        try
        {
            base.Update();
            
            if (m_ambientAudioSource != null)
            {
                m_ambientAudioSource.volume = AmbientVolume;
            }
            
            if(m_voiceoverAudioSource != null)
            {
                m_voiceoverAudioSource.volume = VoiceOverVolume;
            }    
            
            float dt = Time.deltaTime;
            // A frame longer than 100 ms is treated as a 1/30 s step. This keeps a long frame from
            // jumping the scroll, the voice-over clock or the button delay.
            if (dt > 0.100f)
            {
                dt = 0.33333333333f * 0.1f; // pretend we ran at 30fps
            }
            if (m_voiceover != null && m_automaticScroll )
            {
                // Maps elapsed voiceover time to a 0..1 scroll fraction. The fraction is not
                // clamped here; the inertia step below clamps the text to its limits each frame.
                SetTextScroll(m_timeIntoVoiceOver/ m_voiceover.length);
                // Advanced after the scroll is set, so the first frame shows the letter at its
                // start.
                m_timeIntoVoiceOver += dt;
            }
            
            if (m_showContinueButtonDelay > 0f)
            {
                m_showContinueButtonDelay -= dt;
                if (m_showContinueButtonDelay <= 0f)
                {
                    m_nextButton.Enabled = true;
                }
            }

            if (m_inertiaTime > 0f)
            {
                // Moves linearly from m_scrollSpeed at progress 0 to zero at 1. Mathf.Lerp clamps
                // the progress, so later frames move nothing but still clamp the text through
                // ScrollText.
                float amount = Mathf.Lerp(m_scrollSpeed, 0f, m_inertiaTime);
                float moveAmount = amount * dt;
                ScrollText(moveAmount);
            }
            // Keeps growing after inertia has ended; only input resets it.
            m_inertiaTime += dt * 2.0f;   // this can be tweaked
        }
        catch (Exception e)
        {
           SaveException(e);
           throw;
        }
    }

    protected override void OnGUI()
    {
       base.OnGUI();
       
       //Calculate height for max Y offset of text scroll
       if (!m_calculatedHeight)
       {
          // Measures the laid-out text once, taking the y of the returned vector as the text
          // height.
          Vector2 textPosition = m_letterBackgroundLabel.DrawTextDetails();
          float calculatedTextHeight = textPosition.y;
      
          m_letterBackgroundLabel.TextRect = new Rect(m_letterBackgroundLabel.TextRect.x, m_letterBackgroundLabel.TextRect.y, 
                                                      m_letterBackgroundLabel.TextRect.width, calculatedTextHeight);
           
          // The height is divided by UIScale to get UI units. For example, max 300 and a height of
          // 2400 at scale 2 give min 300 - 1200 = -900.
          m_minimumYPositionTextRect = m_maximumYPositionTextRect - (calculatedTextHeight / UIManager.UIScale);
          m_calculatedHeight = true;
       }
        
       //Draw mask over letter top and bottom
       if (LetterMaskTexture != null && m_letterTopTexture != null && !m_nextButtonClicked)
       {
           int topHeight = Mathf.RoundToInt(m_letterTopTexture.height * UIManager.UIScale);
           
           float topLeft = 0f;
           float topWidth;
           if (NarrowPresentation)
           {
               topLeft = UIManager.UIWindowRect.x * UIManager.UIScale;
               topWidth = m_letterTopTexture.width * UIManager.UIScale;   
           }
           else
           {
               topWidth = Screen.width + 1.0f;
           }

           // In narrow mode the masks line up with the text rect in screen pixels, widened by 2
           // pixels on each side. Otherwise they start at 2% of the screen width and are 90% of
           // the screen wide.
           float maskLeft = NarrowPresentation ? (UIManager.UIWindowRect.x + m_letterBackgroundLabel.X + m_letterBackgroundLabel.TextRect.x) * UIManager.UIScale - 2.0f : Screen.width * 0.02f;
           
           float maskRight = Screen.width * 0.1f; 
           float maskWidth = NarrowPresentation ? m_letterBackgroundLabel.TextRect.width * UIManager.UIScale + 4.0f : Screen.width - maskRight;
           
           int maskHeight = Mathf.RoundToInt(m_stretchedMaskTextureHeight * UIManager.UIScale);

           GUI.DrawTexture(new Rect(topLeft, 0f, topWidth, topHeight), m_letterTopTexture);
           // The bottom mask sits on the bottom edge of the screen.
           GUI.DrawTexture(new Rect(maskLeft, Screen.height - maskHeight, maskWidth, maskHeight), LetterMaskTexture);

           //Texture for Bottom
           Texture textureForEndOfLetter = PlayerMonTexture;

           //Position of end of letter texture - above bottom mask
           float letterBottomYPosition = (topHeight - PlayerMonTexture.height * UIManager.UIScale) / 2.0f;
           // The image is centred vertically in the top texture's height. Horizontally, narrow
           // mode centres its unscaled width on the screen, and otherwise its scaled width is
           // centred on the left 90% of the screen.
           float sectionRight = (Screen.width - maskRight)/2.0f;
           float sectionLeft = NarrowPresentation ? 0.5f * (Screen.width - textureForEndOfLetter.width) : 
                                                            sectionRight - textureForEndOfLetter.width * UIManager.UIScale / 2.0f;
           GUI.DrawTexture(new Rect(sectionLeft, letterBottomYPosition, textureForEndOfLetter.width * UIManager.UIScale, textureForEndOfLetter.height * UIManager.UIScale), textureForEndOfLetter);
           
           //Bottom of letter
           Matrix4x4 originalMatrix = GUI.matrix;
           // The top mask reuses LetterMaskTexture, rotated 180 degrees about the centre of its
           // own rect so it lands flipped just under the top texture. The GUI matrix is saved and
           // restored so that later drawing is not rotated.
           Vector2 topLeftOfBottomMask = new Vector2(maskLeft, topHeight - 5f);
           Vector2 maskTopMiddle = new Vector2(topLeftOfBottomMask.x + 0.5f * maskWidth, topLeftOfBottomMask.y + 0.5f * maskHeight);
           GUIUtility.RotateAroundPivot(180, maskTopMiddle);
           GUI.DrawTexture(new Rect(topLeftOfBottomMask.x, topLeftOfBottomMask.y, maskWidth, maskHeight), LetterMaskTexture);
           GUI.matrix = originalMatrix;
       }
       
       if (m_showSoftwareCursor)
       {
          DrawSoftwareCursor();
       }
    }
    
    /// <summary>
    /// The letter level reads no saved state.
    /// </summary>
    protected override void LoadState (System.IO.TextReader reader) { }

    protected override void CreateUIRectangle()
    {
        // Only in narrow mode, and only when the screen is wider than the PC background, is the UI
        // rect centred at the background's width. For example, a 1920 screen and a 1280 background
        // give x 320.
        if (NarrowPresentation)
        {
            // create a UI rectangle as wide as the letter background
            var letterWindowWidth = m_pcAssetValues.LetterBackgroundPC.width;
            
            if (Screen.width > letterWindowWidth)
            {
                UIManager.CreateUIRect(new Rect(0.5f*(Screen.width - letterWindowWidth), 0, letterWindowWidth, Screen.height), false, true);            
            }
        }
    }

    #region Helpers

    /// <summary>
    /// Interpolates linearly between the start (0) and end (1) positions. For example, max 300, min
    /// -900 and a fraction of 0.25 give 300 * 0.75 + -900 * 0.25 = 0.
    /// </summary>
    private void SetTextScroll(float relativeScrollAmount)
    {
       var textRect = m_letterBackgroundLabel.TextRect;
       textRect.y = (1.0f - relativeScrollAmount) * m_maximumYPositionTextRect + relativeScrollAmount * m_minimumYPositionTextRect;
       m_letterBackgroundLabel.TextRect = textRect;
    }

    /// <summary>
    /// A positive amount lowers Y, moving toward the end of the letter. The result is clamped
    /// between min and max, and each hint is then shown only while more text lies in its direction.
    /// </summary>
    private void ScrollText(float amount)
    {
        Rect letterTextRect = m_letterBackgroundLabel.TextRect;
        
        letterTextRect.y -= amount;
        letterTextRect.y = Mathf.Max(m_minimumYPositionTextRect, letterTextRect.y);
        letterTextRect.y = Mathf.Min(m_maximumYPositionTextRect, letterTextRect.y);

        m_letterBackgroundLabel.TextRect = letterTextRect;
        
        m_upLabel.Enabled = (letterTextRect.y < m_maximumYPositionTextRect);
        m_downLabel.Enabled = (letterTextRect.y > m_minimumYPositionTextRect);
    }

    private void OnNextButtonClicked(UIElement element, Vector2 position)
    {
        // Hides the letter and the button and sets the flag that stops the mask drawing in OnGUI,
        // then shows the next level's name and loads it.
        m_letterBackgroundLabel.Enabled = false;
        m_nextButton.Enabled = false;
        m_nextButtonClicked = true;
        
        CreateLevelNamePresentation(LocalizedLevelName(LanguageManager,LevelToLoadAfterLetter),true);
        
        LoadLevel(LevelToLoadAfterLetter, true);
    }

    /// <summary>
    /// Indents the first line, and each line that follows a line break, with ten spaces. A line
    /// break followed by another one gets no indent, so blank lines stay empty. For example,
    /// "A\nB\n\nC" becomes ten spaces + "A\n" + ten spaces + "B\n\n" + ten spaces + "C".
    /// </summary>
    private static string AddSpacingToParagraphs(string localisedLetterText)
    {
       const int spacing = 10;
       string spacedText = null;
       for (int i = 0; i < spacing; i++)
       {
          spacedText += ' ';
       }

       spacedText += localisedLetterText[0];
       for (int i = 1; i < localisedLetterText.Length; i++)
       {
          var character = localisedLetterText[i - 1];
          if (character == '\n')
          {
             if (localisedLetterText[i] != '\n')
             {
                for (int j = 0; j < spacing; j++)
                {
                   spacedText += ' ';
                }
             }
          }
          spacedText += localisedLetterText[i];
       }

       return spacedText;
    }

    #endregion

    #region Input

    private bool InputHandler(InputEvent inputEvent, FingerID finger)
    {
       // Events from other fingers return false before automatic scrolling is turned off, so they
       // leave the voice-over scroll running.
       if (finger != FingerID.PrimaryFinger)
       {
          return false;
       }

       bool eventNeedsFurtherProcessing = false;

       Vector2 fingerPosition = new Vector2(inputEvent.FingerX, inputEvent.FingerY);
       if (inputEvent.Type == InputEvent.EventType.FingerMove)
       {
          float scrollMove = fingerPosition.y - m_previousFingerPosition.y;
          // The finger delta is divided by UIScale to get UI units. Dividing by frame time then
          // gives the inertia speed; for example, 10 units in 0.02 s is 500 per second.
          scrollMove = scrollMove * (1.0f / UIManager.UIScale);
          
          m_scrollSpeed = scrollMove / Time.deltaTime; // this is how we scale our inertia based on how fast player was swiping to move the letter text
          m_inertiaTime = 0f;
          
          ScrollText(scrollMove);
          eventNeedsFurtherProcessing = true;
       }
       //Zoom events used for PC - count them as mouse wheel events
       else if (inputEvent.Type == InputEvent.EventType.ZoomIn || inputEvent.Type == InputEvent.EventType.ZoomInStep)
       {
           // Zoom in scrolls 20 UI units back toward the start and zoom out 20 units forward. Each
           // also sets the inertia speed and restarts inertia.
           float scrollBackZoom = -20f * (1.0f / UIManager.UIScale);
           m_scrollSpeed = scrollBackZoom / Time.deltaTime;
           m_inertiaTime = 0f;
           ScrollText(scrollBackZoom);
           eventNeedsFurtherProcessing = true;
       }
       else if (inputEvent.Type == InputEvent.EventType.ZoomOut || inputEvent.Type == InputEvent.EventType.ZoomOutStep)
       {
           float scrollFrontZoom = 20f * (1.0f / UIManager.UIScale);
           m_scrollSpeed = scrollFrontZoom / Time.deltaTime;
           m_inertiaTime = 0f;
           ScrollText(scrollFrontZoom);
           eventNeedsFurtherProcessing = true;
       }
     
       // Stored for every primary-finger event, not only moves, so the next FingerMove measures
       // from the latest position.
       m_previousFingerPosition = fingerPosition;

       // From the first primary-finger event on, the player controls scrolling; nothing in this
       // class turns automatic scrolling back on.
       m_automaticScroll = false;
       return eventNeedsFurtherProcessing;
    }
    #endregion


}
