/// <summary>
/// The boss events, as the server numbers them.
/// </summary>
public enum gameEventType
{
	RongBang = 1,
	RongLua = 2,
	Thanndongcao = 3
}
