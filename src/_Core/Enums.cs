namespace _Core
{
	/// <summary>
	/// Kind of screen, returned by GameScreen.Type().
	/// </summary>
	public enum ScreenType
	{
		Normal,
		Overlay,
		POPUP,
		OpaquetPopup,
		CompanyLogo,
		Credits,
		ScrollingText,
		PiratesGameScreen,
		BattleLand,
		BattleSea,
		Blackjack,
		Inventory,
		Map,
	}

	/// <summary>
	/// Entity events that handlers can be attached to with Entity.AddEvent.
	/// </summary>
	public enum Event
	{
		OnHighlight,
		HighlightOn,
		MouseHooverOn,
		OnUpdate,
	}

	/// <summary>
	/// What becomes of a fade once it has reached its target alpha. Every value keeps the entity;
	/// only FadeAndDie and FadeOutAndDieToRight remove it.
	/// </summary>
	public enum InterpolateComponentOnFinish
	{
		Die,
		Delete,
		DoNothing,
		DontDestroy,
		OUT,
		Max,
	}

	/// <summary>
	/// Look and interaction state of buttons and menu rows. Null, Faded and TEXT_DISABLED rows of
	/// a UIMenu cannot be chosen.
	/// </summary>
	public enum UiState
	{
		NORMAL,
		Selected,
		Unselected,
		Down,
		Faded,
		Highlightable,
		Highlighted,
		Popup,
		UpActive,
		Not,
		Null,
		TEXT_DISABLED,
	}

	/// <summary>
	/// The interface colours asked for in GameBase.GetColor.
	/// </summary>
	public enum UiComponent
	{
		Text,
		Accent,
		Secondary,
		ButtonText,
		ButtonTextShadow,
	}

	/// <summary>
	/// Text alignment. CentreAlign centres each line inside a block whose top-left is the
	/// position; the other centred names centre the block on the position; Right right-aligns the
	/// lines of a block centred on the position's x; the rest are left and top aligned.
	/// </summary>
	public enum TextProperties
	{
		FontRegularLeft,
		Medium,
		CentreAlign,
		Center,
		Centered,
		IsCentre,
		TEXT_PROPERTIES_CENTRED,
		VerticalCenter,
		Right,
	}

	/// <summary>
	/// Logical fonts, turned into asset names by GameBase.GetFontString.
	/// </summary>
	public enum FontType
	{
		Small,
		Medium,
		Large,
		MCASmall,
		MCALarge,
		Button,
		Book,
		DefaultMedium,
		DefaultSmall,
		EbrimaBlack,
		FONT_TIMES_NEW_ROMAN_30,
		Hud,
		NormalFont,
		PirateText36,
		PirateText42,
		RegularLarge,
		SpookyLarge,
		SpookyMedium,
		Substitute14,
		UiLarge,
	}

	/// <summary>
	/// Indexes of the shared managers in EntityManagerContainer.
	/// </summary>
	public enum EntityManagerEnum
	{
		EntityManagerUi,
		EntityManagerTut,

		/// <summary>
		/// Count sentinel kept after the real entries.
		/// </summary>
		Max,
	}

	public enum Difficulty
	{
		Normal,
	}
}
