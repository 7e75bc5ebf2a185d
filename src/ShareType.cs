/// <summary>
/// Hit IDs that GAManager.SendHit takes.
/// </summary>
public static class ShareType
{
	// HouseConfig hit, sent with the model through the two-argument overload.
	public const int StartConfiguration = 11;
	// Facebook_Sent hit.
	public const int Post = 5;
}
