/*
 * Fan test request: Other 1, NoTest 2, Test 3, as in LampTestActivation.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum FanTestActivation
    {
        Other = 1,
        NoTest,
        Test
    }
}
