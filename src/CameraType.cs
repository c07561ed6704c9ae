/// <summary>
/// The game's cameras. The int values are the keys Cameras.ChangeCamera looks the cameras up by.
/// Shadows the engine's CameraType.
/// </summary>
public enum CameraType { World, PlayerBirdView, PlayerFirstPerson, PlayerThirdPerson, PlayerChopper, PlayerTank, Car };
