// Stand-in for the RootMotion Final IK asset (namespace RootMotion.FinalIK): only the namespace is imported (DisableBow); one empty type holds it.
namespace RootMotion.FinalIK
{
	public class IK { }
}
