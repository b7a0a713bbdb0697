namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A shoebox hearing test result mapped to the app's rows: the customer, the audiograms ([0] left, [1] right)
    /// and the shoebox row. Nothing of it is saved yet.
    /// </summary>
    public class ShoeboxIntegratedData
    {
        public Customer Customer { get; set; }

        public Audiogram[] Audiograms { get; set; }

        public Shoebox Shoebox { get; set; }
    }
}
