/// <summary>
/// Menu states that mainmenu_camera.state is compared with; STATE_ADD opens no panel.
/// </summary>
public class STATE
{
    public const int STATE_GAMESTART = 0;
    public const int STATE_UPGRADE = 1;
    public const int STATE_QUIT = 2;
    public const int STATE_CREDIT = 3;
    public const int STATE_ADD = 4;
}
