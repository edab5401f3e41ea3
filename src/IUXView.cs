using System.Collections.Generic;

public interface IUXView
{
	// This is to allow us to specify an order on the transition system for simple menus
	List<UXViewElement> elements { get; }
}
