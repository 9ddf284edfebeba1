/*
 * Moves the camp character toward the last clicked world point at a fixed speed and keeps the
 * camera centred on it within a bounded area; both stop while an open panel has set inUI.
 */
using UnityEngine;

public class PlayerCamp : MonoBehaviour
{
    public float vitesseDeplacement = 5f;
    public Camera mainCamera;

    private Vector3 positionCible;
    private bool deplacementEnCours = false;
    [System.NonSerialized]
    public bool inUI;

    private void Update()
    {
        if (!inUI)
        {
            Move();
            CameraFollow();
        }
    }

    private void CameraFollow()
    {
        Vector3 targetPosition = new Vector3(transform.position.x, transform.position.y, mainCamera.transform.position.z);
        // The camera is clamped to x from -10.5 to 10.5 and y from -6.5 to 6.5; for example, a
        // player at x 12 leaves the camera at 10.5.
        if (transform.position.x > 10.5f)
        {
            targetPosition.x = 10.5f;
        }
        if (transform.position.x < -10.5f)
        {
            targetPosition.x = -10.5f;
        }
        if (transform.position.y > 6.5f)
        {
            targetPosition.y = 6.5f;
        }
        if (transform.position.y < -6.5f)
        {
            targetPosition.y = -6.5f;
        }
        mainCamera.transform.position = targetPosition;
    }

    private void Move()
    {
        if (Input.GetMouseButtonDown(0))
        {
            positionCible = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the player's own depth so the move stays in its plane.
            positionCible.z = transform.position.z;

            deplacementEnCours = true;
        }

        if (deplacementEnCours)
        {
            Vector3 direction = (positionCible - transform.position).normalized;

            float deplacementThisFrame = vitesseDeplacement * Time.deltaTime;

            // Snaps onto the target once it is within one frame's step, so the player does not
            // overshoot.
            if (Vector3.Distance(transform.position, positionCible) <= deplacementThisFrame)
            {
                transform.position = positionCible;
                deplacementEnCours = false;
            }
            else
            {
                transform.position += direction * deplacementThisFrame;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision cancels the current walk.
        deplacementEnCours = false;
    }
}
