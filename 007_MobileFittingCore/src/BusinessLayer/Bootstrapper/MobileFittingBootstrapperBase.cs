/*
 * Supplies the shared Autofac registrations that each app's bootstrapper builds on, and leaves
 * initialization and receipt of the built container to subclasses. RegisterMobileFittingClasses
 * reads AppData.ApplicationName, so that property has to be set before registration runs. A
 * subclass receives the container built from these registrations through GetAutofacIContainer.
 */
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Fitting;
using MobileFitting.Core.BusinessLayer.MedicalQuestionnaire;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Core.BusinessLayer.Shoebox;
using MobileFitting.Core.BusinessLayer.Utilities;
using MobileFitting.Core.ServiceAccessLayer.CloudDataExchange;

namespace MobileFitting.Core.BusinessLayer.Bootstrapper
{
    public abstract class MobileFittingBootstrapperBase : IMobileFittingBootstrapper
    {
        public abstract void InitializeMobileFitting(EnumApplication applicationName, object context = null);

        /// <summary>
        /// Every type is registered with SingleInstance, so the container hands out one shared
        /// instance of each. A subclass that overrides this method has to call the base version to
        /// keep these registrations.
        /// </summary>
        public virtual void RegisterMobileFittingClasses(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterType<CreateTransmissionCurve>().SingleInstance();
            containerBuilder.RegisterType<GainCalculator>().SingleInstance();
            containerBuilder.RegisterType<SupportedDevices>().SingleInstance();

            containerBuilder.RegisterType<TransmissionCurveRepository>().SingleInstance();
            containerBuilder.RegisterType<ToneByteArrayGenerator>().SingleInstance();


            containerBuilder.RegisterType<ServiceAccessLayer.AuthenticationManager.AuthenticationManager>().SingleInstance();


            containerBuilder.RegisterType<Validator>().SingleInstance();
            containerBuilder.RegisterType<RecommendationCoreUtility>().SingleInstance();
            containerBuilder.RegisterType<GuidCreator>().SingleInstance();

            // The IRecommendationCore implementation depends on the app: Basic, Kiosk and Optics
            // each get their own class. For any other value, such as RcApps_Arc, the default when
            // ApplicationName was never set, this method registers no IRecommendationCore.
            switch (AppData.ApplicationName)
            {
                case EnumApplication.MfApps_Basic:
                    containerBuilder.RegisterType<RecommendationCore>().As<IRecommendationCore>().SingleInstance();
                    break;
                case EnumApplication.KioskApp:
                    containerBuilder.RegisterType<RecommendationCoreKiosk>().As<IRecommendationCore>().SingleInstance();
                    break;
                case EnumApplication.OpticsApp:
                    containerBuilder.RegisterType<RecommendationCoreOptics>().As<IRecommendationCore>().SingleInstance();
                    break;
            }

            // Because these are registered with As<>, consumers resolve
            // IJsonSerializerDeserializer and IWebClient rather than the concrete classes.
            containerBuilder.RegisterType<JsonSerializerDeserializer>().As<IJsonSerializerDeserializer>()
                .SingleInstance();
            containerBuilder.RegisterType<WebClient>().As<IWebClient>().SingleInstance();
            containerBuilder.RegisterType<SupportedDevices>().SingleInstance();
            containerBuilder.RegisterType<QuestionnaireRule>().SingleInstance();
            containerBuilder.RegisterType<ExtendedSettings>().SingleInstance();

            containerBuilder.RegisterType<AcousticMapper>().SingleInstance();
            containerBuilder.RegisterType<OpticsRegions>().SingleInstance();
            containerBuilder.RegisterType<OpticsProjects>().SingleInstance();
            containerBuilder.RegisterType<SupportedCountries>().SingleInstance();

            containerBuilder.RegisterType<AudiogramResultDeserialization>().SingleInstance();
            containerBuilder.RegisterType<QuickTestResultDeserialization>().SingleInstance();
        }

        /// <summary>
        /// Subclasses receive here the container built from these registrations.
        /// </summary>
        public abstract void GetAutofacIContainer(IContainer container);
    }
}
