/*
 * Declares an empty class in the SmartBeat namespace.
 */
namespace SmartBeat
{
    public class SmartBeatIOSBinding
    {
    }
}
