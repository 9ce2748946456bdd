namespace App.Splines
{
    public enum ModeKind01 : int
    {
        ModeFirst = 0,
        ModeSecond = 1,
        ModeThird = 2
    }

    public enum ToggleKind02 : int
    {
        ToggleOff = 0,
        ToggleOn = 1
    }

    public enum StepKind03 : int
    {
        StepStart = 0,
        StepEnd = 1
    }
}
