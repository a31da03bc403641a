/*
 * Base for menu screens. Each builds a title bar with a localized title and a back button anchored
 * bottom-left, both placed in the MenuController's UIManager. Setting Enabled shows or hides both,
 * and the back button shows only when there is a parent menu. Back, which OnEscape calls too,
 * makes the parent the controller's current menu, re-enables that parent, and then destroys this
 * menu's elements. Subclasses supply Copy and may override Destroy, Update and OnGUI.
 */
using UnityEngine;

/// <summary>
/// A screen of the menu scene: a title bar with the menu's title and a back button to the parent.
/// </summary>
public abstract class Menu
{
	readonly UILabel m_menuTitleBar;
	readonly UIButton m_backButton;
	bool m_enabled;

	protected Menu(MenuController menuController, Menu parent, LocalizedStringID titleID)
	{
		MenuController = menuController;
		Parent = parent;

		m_menuTitleBar = new UILabel(0, 0, 91f, ManagedTextureID.MainMenuBottomBar, menuController.UIManager);
		m_menuTitleBar.Origin = OriginType.TopLeft;
		m_menuTitleBar.Text = menuController.LanguageManager.GetLocalizedString(titleID);
		m_menuTitleBar.TextSkin = UISkins.ChineseRocksNormal;
		// The title bar keeps its texture height but stretches to the full UI width, and its text
		// fills the whole bar.
		m_menuTitleBar.SetSize(menuController.UIManager.UIWidth, m_menuTitleBar.Height);
		m_menuTitleBar.TextRect = new Rect(0, 0, m_menuTitleBar.Width, m_menuTitleBar.Height);

		m_backButton = new UIButton(0, 0, 70, ManagedTextureID.menu_cancel, menuController.UIManager);
		m_backButton.Origin = OriginType.BottomLeft;
		m_backButton.OnClicked += (element, position) => Back();
	}

	public MenuController MenuController { get; private set; }

	public Menu Parent { get; private set; }

	public RunMode RunMode { get { return LevelBase.RunMode; } }

	public bool EnableTitleBar
	{
		set { m_menuTitleBar.Enabled = value; }
	}

	public virtual bool Enabled
	{
		get { return m_enabled; }
		set
		{
			m_enabled = value;
			m_menuTitleBar.Enabled = value;
			m_backButton.Enabled = value && Parent != null;
		}
	}

	public void EnableBackButton(bool enabled)
	{
		m_backButton.Enabled = enabled;
	}

	/// <summary>
	/// Returns to the parent menu and destroys this one.
	/// </summary>
	public void Back()
	{
		// The current menu becomes null when there is no parent.
		MenuController.CurrentMenu = Parent;
		if (Parent != null)
		{
			Parent.Enabled = true;
		}
		Destroy();
	}

	public virtual void OnEscape()
	{
		Back();
	}

	public virtual void Destroy()
	{
		m_menuTitleBar.Destroy();
		m_backButton.Destroy();
	}

	public abstract Menu Copy();

	public virtual void OnGUI()
	{
	}

	public virtual void Update(float deltaTime)
	{
	}
}
