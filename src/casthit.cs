/// <summary>
/// Record of one raycast result: an index, its distance and a name.
/// </summary>
struct casthit
{
	public int index;
	public float distance;
	public string name;
}
