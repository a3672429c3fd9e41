/*
 * Fills the length part's cached fields from its native part in one pass: gross price, discount
 * and margin, then the same three values for the surface in a plain and a mechanical variant, then
 * the calculation variable and the lists. Positions, zones and times keep native index order.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    public partial class LengthPart
    {
        /// <summary>
        /// Reads the prices, surfaces and calculation variable of the part and makes the lists of
        /// its positions, treatments, zones, components and additional times.
        /// </summary>
        private unsafe void init()
        {
            H_LengthPart* part = LengthPartPointer();
            _grossPrice = Module1.LengthPart_GrossPrice(part);
            _discount = Module1.LengthPart_Discount(part);
            _margin = Module1.LengthPart_Margin(part);
            // The bool picks the variant: false reads the plain surface values, true the
            // mechanical ones; every surface getter below follows the same pairing.
            _surface = Module1.LengthPart_Surface(part, false);
            _surfaceMechanical = Module1.LengthPart_Surface(part, true);
            _surfaceGrossPrice = Module1.LengthPart_SurfaceGrossPrice(part, false);
            _surfaceMechanicalGrossPrice = Module1.LengthPart_SurfaceGrossPrice(part, true);
            _surfaceDiscount = Module1.LengthPart_SurfaceDiscount(part, false);
            _surfaceMechanicalDiscount = Module1.LengthPart_SurfaceDiscount(part, true);
            _surfaceMargin = Module1.LengthPart_SurfaceMargin(part, false);
            _surfaceMechanicalMargin = Module1.LengthPart_SurfaceMargin(part, true);
            // The native text is copied into a managed string, as each position below is.
            _calculationVariable = new string(Module1.LengthPart_CalculationVariable(part));
            _positions = new List<string>();
            _treatmentInformations = new List<TreatmentInformation>();
            _zones = new List<LengthArticleZone>();
            _components = new List<LengthPartComponents>();
            _times = new List<ArticleAdditionalTime>();
            // The kernel is asked for the count on every pass, since the call sits in the loop
            // condition.
            for (int i = 0; i < Module1.LengthPart_PositionCount(part); i++)
            {
                _positions.Add(new string(Module1.LengthPart_Position(part, i)));
            }
            for (int i = 0; i < Module1.LengthPart_ZoneCount(part); i++)
            {
                // Each zone and each additional time is built from what the native getter returns
                // for index i.
                _zones.Add(new LengthArticleZone(Module1.LengthPart_Zone(part, i)));
            }
            for (int i = 0; i < Module1.LengthPart_TimeCount(part); i++)
            {
                _times.Add(new ArticleAdditionalTime(Module1.LengthPart_Time(part, i)));
            }
        }
    }
}
