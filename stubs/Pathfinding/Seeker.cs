// Stands in for the A* Pathfinding Project's Seeker and Path: a path is the straight line from start to end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	public delegate void OnPathDelegate(Path p);

	public class Path {
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
		public string errorLog = string.Empty;
	}

	public class Seeker : MonoBehaviour {
		/// <summary>Finds the path and calls back at once.</summary>
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) {
			Path path = new Path();
			path.vectorPath.Add(start);
			path.vectorPath.Add(end);
			if (callback != null) {
				callback(path);
			}
			return path;
		}
	}
}
