/*
 * Stand-in for Unity's player loop namespace, which a using names; the loop itself is Engine.cs.
 */
namespace UnityEngine.PlayerLoop
{
    public struct Initialization
    {
    }
}
