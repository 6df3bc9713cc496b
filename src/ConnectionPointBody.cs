/*
 * Ties a collider to its connection point; PropSyncer sets id when creating it.
 */
using UnityEngine;

public class ConnectionPointBody : MonoBehaviour
{
    public ConnectionPointNetworkIdentifier id;
}
