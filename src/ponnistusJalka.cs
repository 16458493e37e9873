/*
 * Take-off foot collider that makes its runner foul when it touches the sand while running and no
 * foul has happened yet.
 */
using UnityEngine;

public class ponnistusJalka : MonoBehaviour {

    public moveParts mov;
    void Start() {
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.transform.tag == "Hiekka" && col.transform.name == "Sand") {
            if (GameManager.Instance.getRunnerState() == 1 && GameManager.Instance._foul == false && mov) {
                mov.Foul();
            }
        }
    }
}
