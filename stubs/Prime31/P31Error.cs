// Stand-in for Prime31's P31Error, the error type of FacebookManager.shareDialogFailedEvent. Declared only.
namespace Prime31
{
	public class P31Error
	{
	}
}
