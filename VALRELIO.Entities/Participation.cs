/*
 * Links one Offering by both its OfferingId and a navigation property.
 */
namespace VALRELIO.Entities
{
    public class Participation: BaseEntity
    {
        
        public int OfferingId { get; set; }
        public virtual Offering Offering { get; set; }    

    }
}
