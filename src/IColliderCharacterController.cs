/// <summary>
/// Declares one callback that implementers use to react to a character controller hit.
/// </summary>
public interface IColliderCharacterController 
{
    void OnCharacterControllerHit();
}
