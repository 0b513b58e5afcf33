using System;
using System.ComponentModel;
using System.Reflection;
using MELMEBEX;
using Xunit;

namespace Tests
{
    public class AddInTests
    {
        [Fact]
        public void WithoutLicenceComponentAndObjectWrapperAreRefused()
        {
            Assert.Throws<LicenseException>(() => new GARVADEXComponent());
            Type wrapper = typeof(GARVADEXComponent).Assembly.GetType("MELMEBEX.OneCObjectWrapper");
            // Reflection wraps the constructor's LicenseException in TargetInvocationException, so
            // the test checks the inner exception.
            var refused = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(wrapper, true));
            Assert.IsType<LicenseException>(refused.InnerException);
        }
    }
}
