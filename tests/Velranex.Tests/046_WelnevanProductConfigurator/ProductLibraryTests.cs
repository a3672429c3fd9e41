using System;
using System.IO;
using Microsoft.Scripting;
using Welnevan.ProductConfigurator;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorTests
{
    public class ProductLibraryTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ProductLibraryTests() => Directory.CreateDirectory(_path);

        public void Dispose() => Directory.Delete(_path, true);

        /// <summary>
        /// The library's interpreter runs its Ruby start-up code first; the IronRuby stand-in runs
        /// no Ruby and reports a SyntaxErrorException, which nothing on this path catches, so no
        /// library comes about and its settings file is never written.
        /// </summary>
        [Fact]
        public void ALibraryStopsAtTheInterpretersRubyStartUp()
        {
            var error = Assert.Throws<SyntaxErrorException>(() => new ProductLibrary(_path));

            Assert.Contains("Ruby scripts cannot run here", error.Message);
            Assert.False(File.Exists(Path.Combine(_path, ProductLibrary.SettingsFile)));
        }
    }
}
