/// <summary>
/// Names the four water movement modes: directional, island, flowmap and still.
/// </summary>
public enum WaterMovementType
{
	directional = 0,
	island = 1,
	flowmap = 2,
	still = 3,
}
