/// <summary>
/// Empty class declaring no fields or methods.
/// </summary>
public class GetAssetBundleInSimulationMode
{
}
