/*
 * An empty component that adds nothing to MonoBehaviour.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
}
