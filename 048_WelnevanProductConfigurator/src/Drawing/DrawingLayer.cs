/*
 * Named drawing layer that gets a new random Guid per instance, so two layers with the same name
 * still have different Ids; ToString shows only the name.
 */
using System;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingLayer
    {
        public string Name { get; private set; }
        public Guid Id { get; private set; }

        public DrawingLayer(string name)
        {
            Name = name;
            Id = Guid.NewGuid();
        }

        public override string ToString()
        {
            return String.Format("Name: {0}", Name);
        }
    }
}
