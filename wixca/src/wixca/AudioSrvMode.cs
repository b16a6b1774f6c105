namespace wixca
{
	/// <summary>
	/// Has one member, whose value 0 is also the enum's default.
	/// </summary>
	public enum AudioSrvMode
	{
		StopStartBeginEnd,
	}
}
