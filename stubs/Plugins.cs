// Stand-ins for smaller outside code: the localization plug-in (LocalizationWizard), the mobile
// base behaviour (UGB) and the first-person player asset (no movement: it holds the look
// sensitivity and the transform the maps follow on foot).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LocalizationWizard
{
    public class TextLocalizationManager : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public string id;
            public string text;
        }

        public List<Entry> texts = new List<Entry>();

        public string GetValue(string id)
        {
            return texts.Find(e => e.id == id)?.text;
        }
    }
}

namespace UGB
{
    public class MobileBehaviour : MonoBehaviour
    {
        protected virtual void OnApplicationFocus(bool focused)
        {
        }
    }
}

public class CharacterMotor : MonoBehaviour
{
}

public class FPSInputController : MonoBehaviour
{
    public FPSController FPSmotor;
}

public class FPSController : MonoBehaviour
{
    public static float AimSenstivity = 1f;

    public Transform FPSmain;
}
