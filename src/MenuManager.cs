/// <summary>
/// Static menu and sub-menu state; each enum has only MAIN_MENU.
/// </summary>
public class MenuManager
{
    public enum MenuState
    {
        MAIN_MENU
    }

    public enum SubMenuState
    {
        MAIN_MENU
    }

    public static MenuState state;
    public static SubMenuState subState;
}
