/// <summary>
/// Kind of mover, chosen per Movement component.
/// </summary>
public enum MovementType {
}
