/*
 * Runs a product command inside a batch command, then lets the script template update itself with
 * this command passed in, in that order, and always reports success.
 */
using Welnevan.Commands;
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;
using RenviRen.Structure.Templates;

namespace RenviRen.Tools
{
	public class UpdateScriptTemplateCommand : DynamicBatchCommand
	{
		private readonly ScriptTemplateProduct _template;
		private readonly ProductCommand _productCommand;

		public UpdateScriptTemplateCommand(ScriptTemplateProduct template, ProductCommand productCmd)
		{
			_productCommand = productCmd;
			_template = template;
		}

		protected override bool FirstExecuteCore()
		{
			ProcessCommand(_productCommand);
			_template.Update(this);
			return true;
		}
	}
}
