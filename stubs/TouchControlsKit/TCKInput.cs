// Stand-in for the Touch Controls Kit asset (namespace TouchControlsKit): only the namespace is imported (DummyActivator); one empty type holds it.
namespace TouchControlsKit
{
	public static class TCKInput { }
}
