namespace OtoVectorPathData
{
	// Checks of the vector path data, registered before an SVG is read (OtoSvg.Read).
	// Here the path data is only built in code from the SVG, never read back through a
	// serializer that could run checks, so registering has nothing to hook in.
	public static class Validators
	{
		public static void Register()
		{
		}
	}
}
