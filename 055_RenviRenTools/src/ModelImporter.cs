/*
 * Imports face vertex loops from a file through a modal ImportForm and executes them as one
 * ImportModelFacesCommand on a command stack, against either a wireframe group or a wireframe
 * model. Both Import overloads share DoImportVertices. That method shows the dialog, maps every
 * vertex through an optional homogeneous transform, and returns null when the user does not
 * confirm; Import then returns false without executing anything. The object context and cache come
 * from the caller or from an XmlLibrary rooted at the current working directory. The private
 * constructor supplies a new CommandStack when none is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.ImportExport.Import;
using Welnevan.ImportExport.Import.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
	public class ModelImporter
	{
		private readonly IObjectContext _ctx;
		private readonly IObjectCache _cache;
		private readonly Welnevan.Commands.CommandStack _commandStack;


		public string Filter { get; set; }

		public ModelImporter( CommandStack commandStack=null, XmlLibrary library = null )
			:this(commandStack)
		{
			// With no library passed, a new one is built, and the cache is read from it, so _ctx
			// has to be an XmlLibrary on this path.
			_ctx = library ?? CreateLibrary();
			_cache = ((XmlLibrary)_ctx).Cache;
		}

		public ModelImporter( IObjectContext ctx, IObjectCache cache, CommandStack commandStack=null )
			:this(commandStack)
		{
			_ctx = ctx;
			_cache = cache;
		}

		private ModelImporter ( CommandStack commandStack=null )
		{
			_commandStack = commandStack ?? new CommandStack();
		}

		/// <summary>
		/// Both manager registrations happen before CloseRegistrations, which is called last.
		/// </summary>
		private static XmlLibrary CreateLibrary()
		{
			XmlLibrary library = new XmlLibrary(Environment.CurrentDirectory);
			library.RegisterVisualModelerManagers();
			ImportGroupsUtils.RegisterVisualModelerImportManager(library);
			library.CloseRegistrations();
			return library;
		}

		private IEnumerable<IEnumerable<Vect3>> DoImportVertices( string fileName, Matrix4x4? transform )
		{
			var importForm = new ImportForm(fileName, _ctx, _cache);

			// Any result other than OK, such as a cancel, yields null, which both Import overloads
			// treat as nothing imported.
			if (importForm.ShowDialog() != DialogResult.OK)
				return null;

			var vertices = importForm.Vertices;

			// Without a transform, the form's vertex lists are returned as they are. With one,
			// each list is rebuilt as a new array of transformed points, keeping the grouping and
			// the order.
			if (transform != null) {
				var t = transform.Value;
				var ts = new List<Vect3[]>();
				foreach (var vs in importForm.Vertices) {
					var vts = vs
						.Select(v => t.HomogeneTransform(v))
						.ToArray()
					;
					ts.Add(vts);
				}
				vertices = ts;
			}

			return vertices;
		}

		public bool Import( string fileName, WireframeGroup group, Matrix4x4? transform=null )
		{
			var vertices = DoImportVertices(fileName, transform);
			if (vertices != null) {
				// Execute goes through _commandStack, which is either the stack given to the
				// constructor or the one created for this importer.
				_commandStack.Execute(new ImportModelFacesCommand(@group, vertices));
				return true;
			}
			return false;
		}

		public bool Import( string fileName, WireframeModel model, Matrix4x4? transform=null)
		{
			var vertices = DoImportVertices(fileName, transform);
			if (vertices != null) {
				_commandStack.Execute(new ImportModelFacesCommand(model, vertices));
				return true;
			}
			return false;
		}
	}
}
