namespace App.Splines
{
    public enum ModeKind01 : int
    {
        Milimetros = 0,
        Metros = 1,
        Pied = 2
    }

    public enum ToggleKind02 : int
    {
        Cuadrado = 0,
        Circulo = 1
    }

    public enum StepKind03 : int
    {
        No = 0,
        Si = 1
    }
}
