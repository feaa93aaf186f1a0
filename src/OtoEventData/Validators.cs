namespace OtoEventData
{
	// Checks of the event data, registered before a chart is converted (OtoMidi*Converter).
	// The converters check the events themselves (their conversion errors) and no serializer
	// here takes checks, so registering has nothing to hook in.
	public static class Validators
	{
		public static void Register()
		{
		}
	}
}
