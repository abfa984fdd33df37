// Stand-in for the A* Pathfinding Project: the namespace that src/SelectItemInfo.cs imports; nothing of it is called.
namespace Pathfinding
{
    public class Seeker { }
}
