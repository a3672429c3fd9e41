/*
 * Builds the phase accordion's buttons and lets their captions be replaced by localized texts.
 * CreateButton fixes each button's height at 30 and its font, with the phase name as the initial
 * caption. SetLocalizedButtonTexts and OnClosingApplication walk the accordion's items and panels
 * after they exist.
 */
using RenviRen.Common.Panels;
using Welnevan.UIControls;

using System.Collections.Generic;
using System.Linq;

namespace RenviRen.Common.Controls
{
    public class RenviRenAccordion : PhaseAccordion
    {
        protected override IPhaseAccordionButton CreateButton(Welnevan.AppFwExt.Workflow.Phase phase)
        {
            var button = new RenviRenAccordionButton
            {
                Height = 30,
                Phase = phase,
                Text = phase.ToString(),
                Font = new System.Drawing.Font("Microsoft Sans Serif",
                                               9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                               238)
            };
            return button;
        }

        /// <summary>
        /// Looks each item up by its panel's phase name; a phase without an entry goes back to
        /// showing that name, so calling this with an empty dictionary restores all default
        /// captions.
        /// </summary>
        public void SetLocalizedButtonTexts(Dictionary<string, string> dictionary)
        {
            foreach (PhaseAccordion.PhaseAccordionItem item in _items)
            {
                if (dictionary.ContainsKey(item.Panel.Phase.ToString()))
                    item.Button.Text = dictionary[item.Panel.Phase.ToString()];
                else
                    item.Button.Text = item.Panel.Phase.ToString();
            }
        }

        /// <summary>
        /// Only panels of type RenviRenPhasePanel are notified. Other panel types are skipped.
        /// </summary>
        public virtual void OnClosingApplication()
        {
            foreach (RenviRenPhasePanel renvirenPanel in base.Panels.OfType<RenviRenPhasePanel>())
                renvirenPanel.OnClosingApplication();
        }
    }
}
