/*
 * Makes an airborne CharacterController fall by building up downward speed each frame, and clears
 * stored motion when grounded.
 */
using UnityEngine;

public class CharacterControllerGravity : MonoBehaviour {

    private Vector3 _moveDir;

    const float Gravity = 9.87f;

    private CharacterController _characterController;

    public CharacterController CharacterController
    {
        get
        {
            return _characterController ?? (_characterController = GetComponent<CharacterController>());
        }
    }

	// Update is called once per frame
	void Update () {
	    if(CharacterController.isGrounded)
        {
            // Resetting keeps old fall speed from carrying into the next drop.
            _moveDir.x = _moveDir.y = _moveDir.z = 0;
            return;
        }

        // Downward speed grows by 9.87 per second.
        _moveDir.y -= Gravity*Time.deltaTime;

        CharacterController.Move(_moveDir*Time.deltaTime);
	}
}
