/*
 * Applies the move action's input vector directly as a force on the attached Rigidbody2D, with no
 * speed scaling.
 */
using UnityEngine;
using UnityEngine.InputSystem; // New Input System 사용을 위한 네임스페이스

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rigid;

    private void Awake() => rigid = GetComponent<Rigidbody2D>();

    public void OnPlayerMove(InputAction.CallbackContext context)
    {
        Vector2 inputVector = context.ReadValue<Vector2>();
        rigid.AddForce(inputVector);
    }
}
