/*
 * Start is empty, so the component adds no behaviour.
 */
using UnityEngine;

public class ShopLivingRoom : MonoBehaviour {

    void Start() {

    }
}
