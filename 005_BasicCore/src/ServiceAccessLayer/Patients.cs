/*
 * Holds two lists of patients side by side, one of Patient and one of MfaPatient, as settable
 * properties.
 */
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.Coupling;
using Foundation.Core.BusinessLayer.Model;

namespace Basic.Core.ServiceAccessLayer
{
    public class Patients
    {
        public IList<Patient> PatientList
        {
            set;
            get;
        }

        public IList<MfaPatient> MfaPatientList
        {
            set;
            get;
        }
        
    }
}
