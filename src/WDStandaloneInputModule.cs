using UnityEngine;
using UnityEngine.EventSystems;

class WDStandaloneInputModule : StandaloneInputModule {

    // This function is almost completely copy from super class.
    public override void Process()
    {
        bool usedEvent = SendUpdateEventToSelectedObject();

        // case 15436 - ensure we skip sending move events if one of the update events was used.
        if (eventSystem.sendNavigationEvents)
        {
            if (!usedEvent)
                usedEvent |= SendMoveEventToSelectedObject();

            if (!usedEvent)
            {
                SendSubmitEventToSelectedObject();
            }
        }

        ProcessMouseEvent();
    }
}
