/*
 * Keeps a fleet's travel history as from-world/to-world hops, adding a hop to the fleet's list
 * only when no stored hop links the same two world ids.
 */
namespace GarroVex
{
    public class FleetPathNode
    {
        public World FromWorld;
        public World ToWorld;
        public bool Traversed;
        public FleetPathNode Next;

        public FleetPathNode(World fromWorld, World toWorld)
        {
            FromWorld = fromWorld;
            ToWorld = toWorld;
        }

        public bool Equals(FleetPathNode fp)
        {
            // Direction matters: a hop from W1 to W2 does not match one from W2 to W1.
            return (fp.FromWorld.Id == FromWorld.Id && fp.ToWorld.Id == ToWorld.Id);
        }

        public static void addHistoricalPathNode(Fleet fleet, World fromWorld, World toWorld)
        {
            FleetPathNode newp = new FleetPathNode(fromWorld, toWorld);
            for (int i = 0; i < fleet.HistoricalFleetPath.Count; i++)
            {
                FleetPathNode p = (FleetPathNode)fleet.HistoricalFleetPath[i];
                if (p.Equals(newp))
                {
                    return;
                }
            }
            fleet.HistoricalFleetPath.Add(newp);
        }

        public string format() {
            // Only the destination is shown, so a hop to world 7 gives "-->W7", and chained hops
            // read as one route.
            return "-->W" + this.ToWorld.Id.ToString();
        }
    }
}
