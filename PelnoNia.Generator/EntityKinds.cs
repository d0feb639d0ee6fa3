namespace PelnoNia.Generator
{
	/// <summary>
	/// 实体类别
	/// </summary>
	public enum EntityKinds
	{
		/// <summary>
		/// Serialized by member name in Entity's Kind attribute; renaming a member breaks saved
		/// files.
		/// </summary>
		Entity = 0,
		BaseEntity = 1,
		Interface = 2
	}
}
