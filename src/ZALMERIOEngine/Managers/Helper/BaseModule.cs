using PureMVC.Patterns;

namespace ZALMERIOEngine.Managers.Helper
{
	/// <summary>
	/// A game module: registers its proxy, mediator and command with the facade when started, and
	/// removes them when disposed.
	/// </summary>
	public class BaseModule
	{
		protected Facade facade = Facade.Instance;
		protected object _data;

		public BaseModule(object data)
		{
			_data = data;
		}

		public void Start()
		{
			_Start();
		}

		public void Dispose()
		{
			_Dispose();
		}

		protected virtual void _Start()
		{
		}

		protected virtual void _Dispose()
		{
		}
	}
}
