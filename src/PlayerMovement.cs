using UnityEngine;
using UnityEngine.InputSystem; // New Input System 사용을 위한 네임스페이스

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rigid;

    /// <summary>
    /// rigid is never assigned here, so this needs a reference set elsewhere.
    /// </summary>
    public void OnPlayerMove(InputAction.CallbackContext context)
    {
        Vector2 inputVector = context.ReadValue<Vector2>();
        rigid.AddForce(inputVector);
    }
}
