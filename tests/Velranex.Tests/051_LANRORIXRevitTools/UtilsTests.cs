using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using LANRORIX.RevitTools;
using Xunit;

namespace Velranex.Tests.LanrorixRevitToolsTests
{
    public class UtilsTests
    {
        /// <summary>
        /// An imported attribute set again on an element that already holds a text value for it
        /// takes the new value, with no message.
        /// </summary>
        [Fact]
        public void ASharedTextParameterThatHoldsAValueTakesTheNewOne()
        {
            var app = new Autodesk.Revit.ApplicationServices.Application { SharedParametersFilename = "shared-" + Guid.NewGuid().ToString("N") + ".txt" };
            var doc = new Document(app);
            var symbol = new FamilySymbol { Name = "Window", Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Windows) };
            FamilyInstance window = doc.Create.NewFamilyInstance(XYZ.Zero, symbol, StructuralType.NonStructural);
            var messages = Velranex.Tests.RenviRenApp.UserDialogs.Answer(() =>
            {
                Utils.CreateOrSetSharedParameter(doc, window, "Glazing", "4 mm float");
                Utils.CreateOrSetSharedParameter(doc, window, "Glazing", "6 mm laminated");
            });

            Assert.Equal("6 mm laminated", window.get_Parameter("Glazing").AsString());
            Assert.Empty(messages);
        }
    }
}
