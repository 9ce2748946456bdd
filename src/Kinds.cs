/*
 * Declares three int-backed enums whose explicit values pin each member's underlying number from
 * zero.
 */
namespace App.Splines
{
    public enum ModeKind : int
    {
        Milimetros = 0,
        Metros = 1,
        Pied = 2
    }

    public enum ToggleKind : int
    {
        Cuadrado = 0,
        Circulo = 1
    }

    public enum StepKind : int
    {
        No = 0,
        Si = 1
    }
}
