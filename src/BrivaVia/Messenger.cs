namespace BrivaVia
{
	/// <summary>
	/// A message handed to a panel that shows it (LantelinLauncher.ShowNewMessage).
	/// </summary>
	public class Messenger
	{
	}
}
