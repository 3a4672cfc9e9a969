/*
 * With the product's registry keys removed, showing the main form must log the begin,
 * missing-product and failure messages in order.
 */
using System;
using Xunit;

namespace LanviNo
{
    public class MainFormTests
    {
        [Fact]
        public void StartWithoutTheProductLogsTheFailure()
        {
            TestInstallation.Remove();

            Assert.Equal(
                String.Join(Environment.NewLine, RccConstants.MSG_BEGIN, RccConstants.MSG_RCC_DOES_NOT_EXISTS, RccConstants.MSG_FAILURE),
                TestInstallation.ShowMainForm());
        }
    }
}
