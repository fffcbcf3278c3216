/*
 * Lists three regression kinds: linear, logarithmic and power.
 */
namespace TelroFen.Utilities.Regression
{
    public enum RegressionType { Linear, Logarithmic,Power  }
}
