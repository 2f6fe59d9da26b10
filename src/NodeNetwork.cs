/*
 * Serialized data for a node network: all nodes, begin and end nodes, cells that group nodes
 * around a pivot, spawn layer and tag names, and two flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeNetwork : MonoBehaviour
{
	[System.Serializable]
	public class Cell
	{
		public Vector3 Pivot;
        public List<Node> Nodes = new List<Node>();
	}

	public bool IsClockWise;
	public List<Node> Nodes = new List<Node>();
	public List<Node> EndNodes = new List<Node>();
	public List<Node> BeginNodes = new List<Node>();
	public List<Cell> Cells = new List<Cell>();
	public string spawnLayer;
	public string spawnTag;
	public bool GlobalRotation;
}
