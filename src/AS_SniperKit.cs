/*
 * Holds one shared AS_Environment reference, reachable anywhere through a static field.
 */
using UnityEngine;

public static class AS_SniperKit
{
	public static AS_Environment Environment;
}
