using PAC.GUI.Objects;

public class TutorialNextButtonHandler : PAC.GUI.Objects.PacButton
{
}
