/*
 * Three replacement modes: one to all, rotating one to one, several one to one.
 */
namespace MediaPlanner.Forms
{
    public enum ReplacementType
    {
        OneToAll,
        OneToOneWithRotation,
        MultipleOneToOne
    }
}
