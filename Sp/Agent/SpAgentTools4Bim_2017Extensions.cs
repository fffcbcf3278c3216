/*
 * Adds an extension that asks the agent context for a product context using a fixed product name
 * and version string.
 */
using Sp.Agent.Configuration;

namespace Sp.Agent
{
	static class SpAgentTools4Bim_2017Extensions
	{
		public static IProductContext CreateTools4Bim_2017ProductContext(this IAgentContext that)
		{
			return (that.ProductContextFor( "TOOLS 4 BIM", "2019"));
		}
	}
}
