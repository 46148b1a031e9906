// Replacement for SimplePath: the planning-world interface a path grid implements (only what the game calls).
namespace SimpleAI.Navigation
{
    public interface IPlanningWorld
    {
        bool IsNodeBlocked(int nodeIndex);
    }
}
