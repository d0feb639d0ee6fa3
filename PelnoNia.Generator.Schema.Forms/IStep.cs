namespace PelnoNia.Generator.Schema.Forms
{
	/// <summary>
	/// IStep 是一个设置工具接口
	/// </summary>
	public interface IStep
	{
		bool CanPre{get;}
		bool CanNext{get;}
		/// <summary>
		/// Read-only here, so each step supplies its own connection string.
		/// </summary>
		string ConnectString{get;}
		//这个方法是在由于ConnectString的出现使得两个不同的step
		//在真正的设定中使用两个不同的DbServer这样就不会影响到
		//用户在想退回ConnectDbTyp中的ConnectString的设置

		void GoPre();
		void GoNext();
	}
}
