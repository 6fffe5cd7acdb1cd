/*
 * Produces report header text for the current store by reading the session's store record on every
 * access, with nothing cached. Title1 joins the two street lines and Title2 builds a city, state
 * and zip line. Both return null when the store has no address and otherwise skip empty parts
 * without leaving stray separators.
 */
using MELDADEX.POP.BO;

// store helper
namespace MELDADEX.POP.RP
{
    /// <summary>
    /// This class builds report header text from the session's store.
    /// </summary>
    public class StoreHlp
    {
        BusinessRule _brule;

        public StoreHlp(BusinessRule br)
        {
            this._brule = br;
        }

        public recStore Rec
        {
            get { return this._brule.Session.Store; }
        }

        public string Name
        {
            get { return this._brule.Session.Store.Name; }
        }

        /// <summary>
        /// With Address1 "1 Main St" and Address2 "Unit 4" the result is "1 Main St, Unit 4"; a
        /// null Address1 gives an empty builder, so the result is just "Unit 4" with no comma.
        /// </summary>
        public string Title1
        {
            get
            {
                recAddress address = this._brule.Session.Store.Address;
                if (address == null) return null;

                System.Text.StringBuilder sb = new System.Text.StringBuilder(
                    address.Address1
                 );

                if (address.Address2 != null && address.Address2.Length > 0)
                {
                    if (sb.Length > 0) sb.Append(", ");
                    sb.Append(address.Address2);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// With City "Town", State "ST" and Zip "12345" this builds "ST 12345" and then "Town, ST
        /// 12345"; when state and zip are both empty it returns just the city.
        /// </summary>
        public string Title2
        {
            get
            {
                recAddress address = this._brule.Session.Store.Address;
                if (address == null) return null;

                System.Text.StringBuilder sb = new System.Text.StringBuilder(
                    address.State
                );

                if (address.Zip != null && address.Zip.Length > 0)
                {
                    if (sb.Length > 0) sb.Append(" ");
                    sb.Append(address.Zip);
                }

                System.Text.StringBuilder sb2 = new System.Text.StringBuilder(
                    address.City
                );

                if (sb.Length > 0)
                {
                    if (sb2.Length > 0) sb2.Append(", ");
                    sb2.Append(sb.ToString());
                }


                return sb2.ToString();
            }

        }
    }
}
