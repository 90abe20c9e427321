/*
 * Base for components that apply car tuning values. Every setter is virtual and by default hands
 * the same value to PassBehaviour, so behaviours form a chain: a subclass overrides the setters it
 * handles and can call base to pass the value on. When PassBehaviour is unset, the call ends there
 * without effect.
 */
using System;
using UnityEngine;

public abstract class TuningBehaviour : MonoBehaviour
{
    protected TuningBehaviour()
    {
    }

    /// <summary>
    /// Next link in the chain; the chain must not lead back to itself, or every setter would
    /// recurse without end.
    /// </summary>
    protected TuningBehaviour PassBehaviour { get; set; }

    public virtual void SetEngine(int engine)
    {
        // The test uses Unity's object check, so a destroyed next behaviour stops forwarding just
        // as a null one does.
        if (PassBehaviour)
        {
            PassBehaviour.SetEngine(engine);
        }
    }

    public virtual void SetSuspension(int suspension)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetSuspension(suspension);
        }
    }

    public virtual void SetBrakes(int brakes)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetBrakes(brakes);
        }
    }

    public virtual void SetChasisColor(int color)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetChasisColor(color);
        }
    }

    public virtual void SetGlassTint(float tint)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetGlassTint(tint);
        }
    }

    public virtual void SetWheel(int wheel)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetWheel(wheel);
        }
    }

    public virtual void SetWheelColor(int wheelColor)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetWheelColor(wheelColor);
        }
    }

    public virtual void SetFrontClirrens(float clirrens)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetFrontClirrens(clirrens);
        }
    }

    public virtual void SetRearClirrens(float clirrens)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetRearClirrens(clirrens);
        }
    }
    
    public virtual void SetCarNumber(String number)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetCarNumber(number);
        }
    }

    public virtual void SetSpoiler(int index)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetSpoiler(index);
        }
    }

    public virtual void SetHood(int index)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetHood(index);
        }
    }

    public virtual void SetWheelCamber(float camber)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetWheelCamber(camber);
        }
    }

    public virtual void SetDoors(int doors)
    {
        if (PassBehaviour)
        {
            PassBehaviour.SetDoors(doors);
        }
    }
}
