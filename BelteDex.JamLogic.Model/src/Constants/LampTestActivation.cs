/*
 * Lamp test request: Other 1, NoTest 2, Test 3; 0 is unnamed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LampTestActivation
    {
        Other = 1,
        NoTest,
        Test
    }
}
