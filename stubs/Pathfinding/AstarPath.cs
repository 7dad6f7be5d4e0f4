// Stands in for the A* Pathfinding Project's AstarPath, its data and grid graph; scanning does nothing here.
using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	public class GridGraph {
		public Vector3 center;
	}

	public class AstarData {
		public GridGraph gridGraph = new GridGraph();
	}
}

public class AstarPath : MonoBehaviour {
	public static AstarPath active;

	public AstarData astarData = new AstarData();

	private void Awake() {
		active = this;
	}

	public void Scan() {
	}
}
