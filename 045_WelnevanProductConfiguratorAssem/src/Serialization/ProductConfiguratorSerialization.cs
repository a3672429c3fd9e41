/*
 * Sets up serialization so product instances are written as proxies and rebuilt against a product
 * library. Each Init overload ends in the profile overload. The context overloads also raise the
 * debugger depth limit. The deserialization overload stores the library in the context, and
 * ProductSerializer reads it there when it turns proxies back into ProductInstance objects.
 */
using System;
using Welnevan.ProductConfigurator.Exceptions;
using Welnevan.ProductConfigurator.SerializationProxies;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.Serialization;
using Welnevan.VisualModeler3.Utils.Serialization;

namespace Welnevan.ProductConfigurator.Assembling.Serialization
{
	public static class ProductConfiguratorSerialization
	{
		public static void Init(SerializationProfile profile, bool thisCallIsRootInit = true)
		{
			SerializationProfile.EnsureComponentRegistered<ProductInstance>();
			SerializationProfile.EnsureComponentRegistered<ParameterInstance>();

			VisualModelerSerialization.Init(profile, true);
			profile.RegisterSerializer<ProductInstance>(new ProductSerializer());
			profile.RegisterSerializer<NamedParameterIndex>(new NamedParameterIndex.Serializer());

			// Only the outermost Init call extends the simplified type map; passing false skips
			// that step.
			if (thisCallIsRootInit)
			{
				profile.ExtendSimplifyedTypeMap();
			}
		}

		public static void Init(SerializationContext ctx)
		{
			Init(ctx.Profile, true);
			IncreaseMaxDepth(ctx.Debugger);
		}

		private static void IncreaseMaxDepth(SerializationDebugger debugger)
		{
			// Raises the limit to 100 but never lowers a larger limit that is already set.
			if (debugger.MaxDepth < 100)
			{
				debugger.MaxDepth = 100;
			}
		}

		public static void Init(DeserializationContext ctx, ProductLibrary library)
		{
			Init(ctx.Profile, true);
			IncreaseMaxDepth(ctx.Debugger);
			// The library is stored under both types so that lookups by XmlLibrary or by
			// ProductLibrary find it; ProxyToObject throws if the ProductLibrary entry is absent.
			ctx.Data.SetSingleton<XmlLibrary>(library);
			ctx.Data.SetSingleton<ProductLibrary>(library);
		}

		public static SerializationContext CreateSerializationContext()
		{
			var ctx = new SerializationContext();
			Init(ctx);
			return ctx;
		}

		public static DeserializationContext CreateDeserailizationContext(String path, String password, ProductLibrary library)
		{
			var ctx = new DeserializationContext(path, password);
			Init(ctx, library);
			return ctx;
		}
	}

	public sealed class ProductSerializer : ProxySerializer<ProductProxy>
	{
		public override object ObjectToProxy(object obj, SerializationContext context)
		{
			return new ProductProxy((ProductInstance) obj);
		}

		public override object ProxyToObject(object obj, DeserializationContext context)
		{
			var library = context.Data.GetSingleton<ProductLibrary>();
			if (library == null)
			{
				throw new Exception("ProductConfiguratorSerialization.Init(contex) has not been called!");
			}
			var proxy = (ProductProxy) obj;
			ValidateProductLibrary(proxy, library);
			return new ProductInstance(library.GetProductDefinition(proxy.Name), proxy);
		}

		/// <summary>
		/// Throws InvalidLibraryException, naming the library recorded in the proxy, when the
		/// current library has no definition for the proxy's product name.
		/// </summary>
		private static void ValidateProductLibrary(ProductProxy proxy, ProductLibrary library)
		{
			bool valid = true;
			valid &= library.ContainsProductDefinition(proxy.Name);
			if (!valid)
			{
				throw new InvalidLibraryException(proxy.Library);
			}
		}
	}
}
