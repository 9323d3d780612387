// Stand-in for the FastShader shader package: PopPanelMission.cs imports its namespace and uses nothing from it.
namespace FastShader
{
	public static class ShaderPackage { }
}
