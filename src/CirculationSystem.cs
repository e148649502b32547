/*
 * Models a mud circulation system made of an active-system pit, a list of pits, and unheld
 * products and volumes. The active pit holds the working volume, products and cost. The total
 * volume adds the reserve pits to the active system. RecalculateActiveTanksLevel spreads the
 * surface volume (active volume minus sWellVolume) over the active pits and rebuilds each pit's
 * products and cost as shares of the active system. It therefore has to run again after the active
 * volume, well volume or pit capacities change.
 */
using System;
using System.Linq;
using Kernel;
using Kernel.Data;
using DataModel.Links;

namespace DataModel
{
    [RealisationOf("CirculationSystem")]
    public class CirculationSystem : DMObject
    {
        public CirculationSystem(DMObjectList aList)
            : base(aList)
        {
        }

        /// <summary>
        /// Active system volume plus every reserve pit (PitStatus.Reserve); a missing active pit
        /// throws.
        /// </summary>
        public object GetTotalCirculationVolume()
        {
            double result = ActiveSytem.sVolume;

            foreach (Pit pObj in Pits)
            {
                if (pObj.PitStatus.ID == PitStatus.Reserve)  // Suction
                    result += pObj.sVolume;
            }

            return result;
        }

        #region Atributs value
        public double sWellVolume
        {
            get
            {
                return this.GetDouble("WellVolume", true).Value;
            }
            set
            {
                this.SetValue("WellVolume", value, true);
            }
        }

        public double sTotalCirculationVolume
        {
            get
            {
                return this.GetDouble("TotalCirculationVolume", true).Value;
            }
        }
        #endregion

        public Pit ActiveSytem
        {
            get
            {
                return this.Childs("CirculationSystem_Active").First as Pit;
            }
        }

        public DMObjectList Pits
        {
            get
            {
                return this.Childs("CirculationSystem_Pits");
            }
        }

        public DMObjectList UnholdedProducts
        {
            get
            {
                return this.Childs("CirculationSystem_UnholdedProducts");
            }
        }

        public VolumeAccounting UnholdVolumes
        {
            get
            {
                return this.Childs("CirculationSystem_UnholdVolumes").First as VolumeAccounting;
            }
        }

        /// <summary>
        /// Line pits (type 8000, as marked below) fill first, up to their capacity. The rest goes
        /// to the other active pits in proportion to capacity. Example: active 500, well 300, line
        /// pits 50 and two system pits of 100 give a system volume of 150. Each system pit's ratio
        /// is 150/500·100/200 = 0.15, and the line pit's is 50/500 = 0.1.
        /// </summary>
        public void RecalculateActiveTanksLevel()
        {
            // суммы емкостей PitType != LinePit и емкостей LinePit огрничивающего стояка
            double SystemCapacity = 0;
            double LinePitCapacity = 0;

            foreach (Pit pObj in Pits)
            {
                if (pObj.PitStatus.ID == PitStatus.Active)  // Active
                {
                    if (pObj.PitTypeLink.ObjectID == 8000) // Line Pit
                        LinePitCapacity += pObj.sCapacity;
                    else
                        SystemCapacity += pObj.sCapacity;
                }
            }

            double ActiveP = ActiveSytem.sVolume;
            

            //двигаем излишки в LinePit
            double SystemVol = Math.Max(ActiveP - this.sWellVolume - LinePitCapacity, 0);
            double LinePitVol = Math.Min(LinePitCapacity, ActiveP - this.sWellVolume);
            
            foreach (Pit pObj in Pits)
            {
                if (pObj.PitStatus.ID == PitStatus.Active) // Active
                {
                    // Each active pit's products are cleared and rebuilt, so earlier contents are
                    // always replaced; a ratio of 0 leaves the pit empty.
                    pObj.Products.Clear();

                    double LevelRatio;
                    if (pObj.PitTypeLink.ObjectID != 8000) // Line Pit
                    {
                        LevelRatio = SystemVol / ActiveP * pObj.sCapacity / SystemCapacity;
                    }
                    else
                        LevelRatio = Math.Min(pObj.sCapacity, Math.Max(LinePitVol, 0)) / ActiveP; 


                    if (LevelRatio > 0)
                    {
                        foreach (ProductContent PObj in ActiveSytem.Products)
                        {
                            ProductContent NewProduct = pObj.Products.New() as ProductContent;
                            NewProduct.Product = PObj.Product;
                            NewProduct.sVolume = PObj.sVolume * LevelRatio;
                        }
                    }

                    // Line pits take their share in list order, and the remainder shrinks by each
                    // one's capacity. Math.Max above keeps later shares from going negative.
                    if (pObj.PitTypeLink.ObjectID == 8000) // Line Pit
                        LinePitVol = LinePitVol - pObj.sCapacity;

                    // Cost is scaled by the same ratio as the products.
                    pObj.Cost = ActiveSytem.Cost * LevelRatio;
                }
            }
        }

    }
}
