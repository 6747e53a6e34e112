/*
 * A debug overlay cycled by the GameInfo button. Each press reveals one more panel in order, and
 * the press after the last panel hides them all. The background shows whenever any panel is up.
 * While panels are visible, the ping and sent-kilobytes text is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphyRaftManager : MonoBehaviour
{
	public GameObject[] panelsToToggle;

	public GameObject backgroundImage;

	public Text text_Ping;

	public Text text_NetworkSent;

	private Raft_Network network;

	private int panelIndex;

	private void Start()
	{
		DisablePanels();
	}

	private void Update()
	{
        // The network is fetched lazily, and the overlay does nothing until it exists.
        if (network == null)
        {
			network = ComponentManager<Raft_Network>.Value;
		}
        if (network == null)
        {
			return;
		}
		if (!Raft_Network.InMenuScene && MyInput.GetButtonDown("GameInfo") && CanvasHelper.ActiveMenu == MenuType.None && !ChatTextFieldController.IsChatWindowSelected)
		{
			TogglePanels();
		}
        // The index is 0 or above exactly when at least one panel is shown.
        if (panelIndex >= 0)
        {
			text_Ping.text = network.Ping.ToString("F1");
			text_NetworkSent.text = network.TotalKiloBytesSentPerSecond.ToString();
		}
    }

    private void DisablePanels()
	{
		panelIndex = -1;
		for (int i = 0; i < panelsToToggle.Length; i++)
		{
			panelsToToggle[i].SetActiveSafe(false);
		}
	}

	private void TogglePanels()
	{
		// With 3 panels, presses move the index through 0, 1, 2, then -1. Panels up to the index
		// show, so 1, 2 and 3 panels are visible in turn, then none.
		panelIndex++;
		if (panelIndex >= panelsToToggle.Length)
		{
			panelIndex = -1;
		}
		for (int i = 0; i < panelsToToggle.Length; i++)
		{
			panelsToToggle[i].SetActiveSafe(i <= panelIndex);
		}
		backgroundImage.SetActiveSafe(panelIndex != -1);
	}
}
