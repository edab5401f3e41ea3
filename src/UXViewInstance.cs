/// <summary>
/// The view that the last transition made active.
/// </summary>
public class UXViewInstance
{
	public static UXViewInstance active;

	public IUXView view;

	public UXViewInstance(IUXView view)
	{
		this.view = view;
	}
}
