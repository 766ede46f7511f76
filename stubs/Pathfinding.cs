// Stand-in for the Pathfinding namespace of a third-party asset: RandomColor.cs names it and calls nothing in it.
// Compiled into src/, where the using needs it.
namespace Pathfinding { }
