// Stand-in for the Google2u library's IGoogle2uRow: a generated sheet row read by column name.
namespace Google2u
{
	public interface IGoogle2uRow
	{
		string GetStringData(string colID);
	}
}
