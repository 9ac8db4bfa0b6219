using FluentValidation;
using StructureMap;

namespace MvcJqGridTest.Models
{
    // This is the registry to map the validator
    public class MyRegistry : Registry
    {
        public MyRegistry()
        {
            // Scans only the assembly containing CustomerValidator. Validators in other assemblies
            // are not registered.
            AssemblyScanner.FindValidatorsInAssemblyContaining<CustomerValidator>().ForEach(result =>
            {
                // Register the validator as its interface in a Singleton scope.
                For(result.InterfaceType).Singleton().Use(result.ValidatorType);

            });

        }
    }
}
