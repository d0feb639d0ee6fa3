/*
 * Kinds of relation between entities, each with an explicit, non-consecutive numeric value.
 */
namespace PelnoNia.Generator.TypeList
{
   public enum  RelationKinds
    {
        None=0,
        OneToOneByPrimaryKey=1,
        OneToOneByFroregetKey=2,
        OneToMany=3,
        ManyToOne=11,
        ManyToMany=12,
        Bag=21
    }
}
