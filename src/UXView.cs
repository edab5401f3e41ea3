using System.Collections.Generic;

/// <summary>
/// A view: the UI elements that are shown together, in order.
/// </summary>
public class UXView : IUXView
{
	private List<UXViewElement> _elements;
	public List<UXViewElement> elements { get { return _elements; } }

	public UXView(List<UXViewElement> elements)
	{
		_elements = elements;
	}
}
