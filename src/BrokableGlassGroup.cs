/*
 * Extends Brokable with a reference to a TransportableObjectsGroup, assignable in the inspector.
 */
using UnityEngine;

public class BrokableGlassGroup : Brokable {
    public TransportableObjectsGroup group;
}
