/// <summary>
/// Told by the map's edge (MapEdge) when it leaves the map.
/// </summary>
public interface IBoundaryTouchable {
	void onTouchBoundary();
}
