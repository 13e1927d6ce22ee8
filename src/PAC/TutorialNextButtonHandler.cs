using PAC.GUI.Objects;
using PAC.Main;

/// <summary>
/// The "next" button of a tutorial step: a click moves the tutorial item on to the state after its current one.
/// </summary>
public class TutorialNextButtonHandler : PAC.GUI.Objects.PacButton
{
    protected override void DoAwake()
    {
        base.DoAwake();
        OnClickHandler = OnNextClicked;
    }

    private void OnNextClicked(PacButton button)
    {
        PacItem item = NGUITools.FindInParents<PacItem>(gameObject);
        int next = item.States.FindIndex(state => state.ID == item.CurrentState.ID) + 1;
        if (next < item.States.Count)
        {
            item.ChangeState(item.States[next].ID, 0.5f);
        }
    }
}
