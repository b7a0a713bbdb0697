namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The payload of one ear of an "Audiogram" document: a clinical (AC) or in-app (PTA) curve.
    /// </summary>
    public class MfaAudiogram
    {
        public AudiogramPoint[] curveAC { get; set; }

        public AudiogramPoint[] curvePTA { get; set; }
    }
}
