/*
 * Raises the static OnBackButtonPressed whenever Escape goes down, polling through an
 * ActionManager update job registered while the component is enabled and cancelled when it is
 * disabled.
 */
using UnityEngine;
using System;
using ActionManagment;

public class AndroidInputChecker : MonoBehaviour
{
    public static Action OnBackButtonPressed;

    static Action<object> OnUpdateAction =  o => { ((AndroidInputChecker)o).OnUpdate(); };

    ActionManagment.JobCancellationToken OnUpdateToken;

    public void OnUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && OnBackButtonPressed != null)
            OnBackButtonPressed();
    }

    public void OnEnable()
    {
        OnUpdateToken.Cancel();
        OnUpdateToken = ActionManager.OnUpdate(OnUpdateAction, (object)this);
    }

    public void OnDisable()
    {
        OnUpdateToken.Cancel();
    }
}
