using ASInterfaces;
using HFDiagram;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace HFDiagram.Tests
{
	public class HFcDiagramTests
	{
		[Fact]
		public void GetObject_DonneLeDiagrammeUnNouveauManifoldOuRien()
		{
			HFcDiagram diagramme = new HFcDiagram();

			Assert.Same( diagramme, diagramme.GetObject( 10, 0 ) );
			object manifold = diagramme.GetObject( 11, 0 );
			Assert.IsType<HFcManifold>( manifold );
			Assert.NotSame( manifold, diagramme.GetObject( 11, 0 ) );
			Assert.Null( diagramme.GetObject( 12, 0 ) );
		}
	}
}
