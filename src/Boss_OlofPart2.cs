/*
 * Animates a boss throwing a piece of meat to a hyena's target point. StartThrowingMeat runs the
 * ThrowMeat coroutine, at most one at a time. On the host it also plays a voice line and sends an
 * RPC, so other peers start the same throw through Deserialize. The coroutine waits for the
 * animator's Throw event, then flies the meat along a Bezier arc while growing it, and finally
 * parents it to the target.
 */
using System.Collections;
using UnityEngine;
using Steamworks;

public class Boss_OlofPart2 : MonoBehaviour_ID_Network
{
    public System.Action OnThrowMeat;
    public Transform meat;
    public Transform handParent;
    public Transform leashPoint;
    public Transform bossLandPoint;
    public QuestEventBase questEvent_LarsIntro;

    [SerializeField] private AnimatorController animatorController = default;
    public Dialogue dialogue;

    [HideInInspector]
    public AI_State_Wait_HyenaBossEat hyenaState;

    public float totalThrowTime = default;
    [SerializeField] private float throwHeight = default;

    private Coroutine throwRoutine;
    /// <summary>
    /// Set when the throw trigger fires and cleared by the Throw animation event; the coroutine
    /// waits on it before releasing the meat.
    /// </summary>
    private bool waitingForThrowEvent;
    private Raft_Network network;

    private void Start()
    {
        animatorController.OnAnimationEvent += OnAnimationEvent;

        network = ComponentManager<Raft_Network>.Value;
    }
    public void OnAnimationEvent(string eventName)
    {
        if (eventName == "Throw")
        {
            waitingForThrowEvent = false;
        }
    }
    public void ResetThrow()
    {
        // Stops a running throw and clears the handle so a new throw can begin; the meat stays
        // wherever it was.
        if (throwRoutine != null)
        {
            CoroutineManager.Singleton.StopCoroutine(throwRoutine);
            throwRoutine = null;
        }
    }
    public void StartThrowingMeat()
    {
        if (throwRoutine != null)
            return;

        throwRoutine = CoroutineManager.Singleton.AddCoroutine(ThrowMeat());

        // Only the host broadcasts. Peers that receive the message call this method as non-hosts,
        // so the throw is not relayed again.
        if (Raft_Network.IsHost)
        {
            if (dialogue != null)
            {
                dialogue.PlayVoice_Networked(dialogue.voiceDatas[1]);
            }

            Message_NetworkBehaviour_ID message = new Message_NetworkBehaviour_ID(Messages.OlofThrowMeat, network.NetworkIDManager, ObjectIndex);
            network.RPC(message, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
    }

    private IEnumerator ThrowMeat()
    {
        Transform targetPoint = hyenaState.meatTargetPoint;
        meat.SetParent(handParent);
        meat.localPosition = meat.localEulerAngles = Vector3.zero;
        meat.gameObject.SetActiveSafe(true);

        animatorController.SetTrigger("Throw");
        waitingForThrowEvent = true;
        while (waitingForThrowEvent)
        {
            yield return null;
        }

        Vector3 startScale = Vector3.one * 0.5f;
        Vector3 startEuler = meat.eulerAngles;
        meat.SetParentSafe(transform);
        meat.localScale = startScale;
        OnThrowMeat?.Invoke();
        float timer = 0;
        float normalizedTime = 0f;
        while (normalizedTime < 1)
        {
            timer += Time.deltaTime;
            // The meat leaves the hand at half scale. With totalThrowTime 2, after 0.5 s
            // normalizedTime is 0.25 and the scale is 0.625. A positive timer divided by a zero
            // total is infinite and clamps to 1, so the flight ends at once.
            normalizedTime = Mathf.Clamp01(timer / totalThrowTime);
            // The start point is read from the hand every frame, while the end is the target point
            // captured when the coroutine began.
            meat.position = Helper.GetBezierCurveValue(handParent.position, targetPoint.position, throwHeight, normalizedTime);
            meat.eulerAngles = Vector3.Lerp(startEuler, targetPoint.eulerAngles, normalizedTime);
            meat.localScale = Vector3.Lerp(startScale, Vector3.one, normalizedTime);
            yield return null;
        }

        meat.localScale = Vector3.one;
        meat.SetParentSafe(targetPoint);
        meat.localPosition = meat.localEulerAngles = Vector3.zero;
        // Clearing the handle here lets the next throw start.
        throwRoutine = null;
        yield return null;
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        switch (msg.Type)
        {
            case Messages.OlofThrowMeat:
                StartThrowingMeat();
                return false;
        }

        return base.Deserialize(msg, remoteID);
    }
}
