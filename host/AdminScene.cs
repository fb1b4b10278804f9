// The admin tool scene: Admin with its input fields and rank-row prefabs, and the login objects.
namespace Host
{
	public static class AdminScene
	{
		public static void Build()
		{
			LoginScene.Build();
			Scene.Add<Admin>();
		}
	}
}
