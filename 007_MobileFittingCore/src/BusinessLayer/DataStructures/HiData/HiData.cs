namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    /// <summary>
    ///     Contains basic data of hearing instrument
    /// </summary>
    public class HiData
    {
        /// <summary>
        ///     Name
        /// </summary>
        public string HIName { get; set; }

        /// <summary>
        ///     Status
        /// </summary>
        public bool HIEnabled { get; set; }

        /// <summary>
        ///     Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        ///     Brand
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        ///     Hi Brand
        /// </summary>
        public string HIBrand { get; set; }

        /// <summary>
        ///     HiSelectable
        /// </summary>
        public int HISelectable { get; set; }

        /// <summary>
        ///     Device Type
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        ///     Coupling Type
        /// </summary>
        public string CouplingType { get; set; }

        /// <summary>
        ///     Product group text
        /// </summary>
        public string ProductGroupText { get; set; }

        /// <summary>
        ///     Cluster Count
        /// </summary>
        public int NCluster { get; set; }

        /// <summary>
        ///     Vent Course Min
        /// </summary>
        public int VCMin { get; set; }

        /// <summary>
        ///     Vent Course Max
        /// </summary>
        public int VCMax { get; set; }

        /// <summary>
        ///     Vent Course Step Size
        /// </summary>
        public int VCStepSize { get; set; }

        /// <summary>
        ///     Cluster Inistial
        /// </summary>
        public int ClusterInstant { get; set; }

        /// <summary>
        ///     Max Gain
        /// </summary>
        public int GMax { get; set; }

        /// <summary>
        ///     Low Max
        /// </summary>
        public int LoMax { get; set; }

        /// <summary>
        ///     Four Band
        /// </summary>
        public int FourBand { get; set; }

        /// <summary>
        ///     Protocol
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        ///     Manufacturer
        /// </summary>
        public int Manufacturer { get; set; }

        /// <summary>
        ///     Hi Type
        /// </summary>
        public string HITypeId { get; set; }

        /// <summary>
        /// No XML attributes sit on these properties, so through HiDataDto each is read and written
        /// as an element named exactly like the property, and renaming one changes the XML
        /// expected. Elements absent from the XML leave 0, false or null.
        /// </summary>
        public int ICType { get; set; }

        public int Variant { get; set; }

        /// <summary>
        ///     Category variable to check if hearing instrument is Fun or Fast
        /// </summary>
        public int Category { get; set; }
    }
}
