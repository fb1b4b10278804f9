// Stand-in for the Google2u library's IGoogle2uRow: the interface every generated sheet row implements.
namespace Google2u
{
	public interface IGoogle2uRow { }
}
