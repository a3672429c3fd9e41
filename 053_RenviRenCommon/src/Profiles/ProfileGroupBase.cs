/*
 * Base for profile groups read from XML, holding an id, named parameters and fix parameters that
 * control placement. A fix or numeric parameter value that parses as an invariant-culture number
 * is used directly. Otherwise the scripting library's expression evaluator evaluates it against a
 * caller-supplied dictionary. GetProfileTransformation combines the angle (given in degrees,
 * passed on in radians), the origin offset and the mirror flag. Deserialize or cloning must run
 * before any evaluation, since that is where Library, the source of the evaluator, is set.
 */
using System;
using System.Xml.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using System.Collections.Generic;
using System.Globalization;
using Welnevan.Utils;

namespace RenviRen.Common.Profiles
{
    [Managed]
    public abstract class ProfileGroupBase : ManagedObject
    {
        /// <summary>
        /// Set in Deserialize from the context's library; when that is not a ScriptingLibrary it is
        /// null, and any value needing evaluation then hits a null Library.
        /// </summary>
        public ScriptingLibrary Library { get; private set; }
        public virtual string Id { get; set; }
        public virtual ManagedParameterCollection FixParameters { get; set; }
        public virtual ManagedParameterCollection<ProfileGroupParameter> Parameters { get; set; }
        
        public bool HasParameter( string name )
        {
            return Parameters.HasParameter( name );
        }
        
        public ProfileGroupParameter GetParameter( string name )
        {
            return Parameters[name];
        }
        
        private double GetEvaluatedFixParameter( string name, Dictionary<string, object> parameters )
        {
            double result;
            
            // "12.5" parses directly to 12.5, and NumberStyles.Number also accepts thousands
            // separators, so "1,000" becomes 1000; text such as "width/2" fails to parse and goes
            // to the evaluator.
            if( !double.TryParse( FixParameters[name].Value, NumberStyles.Number, 
                                  CultureInfo.InvariantCulture, out result ) )
            {
                result = Convert.ToDouble( Library.ScriptInterpreter.ExpressionEvaluator.Evaluate( FixParameters[name].Value, 
                                                                    parameters ) );
            }
            return result;
        }

        public Vect2 GetOrigoOffset( Dictionary<string, object> parameters )
        {
            // Both offsets must be present; one alone gives a zero offset, not a partial one.
            if ( !FixParameters.HasParameter( "origoOffsetX" ) ||
                 !FixParameters.HasParameter( "origoOffsetY" ) )
            {
                return Vect2.Zero;
            }

            return new Vect2( GetEvaluatedFixParameter( "origoOffsetX", parameters ),
                              GetEvaluatedFixParameter( "origoOffsetY", parameters ) );
        }

        public double GetAngle( Dictionary<string, object> parameters )
        {
            if ( !FixParameters.HasParameter( "angle" ))
            {
                // A missing angle means no rotation.
                return 0;
            }

            return GetEvaluatedFixParameter( "angle", parameters );
        }

        public bool MirrorX
        {
            // A missing mirrorX reads as false.
            get { return FixParameters.HasParameter( "mirrorX" ) && FixParameters["mirrorX"].BoolValue; }
        }

        /// <summary>
        /// Maps each parameter name to its value: numeric parameters as doubles evaluated against
        /// globalParameters, the rest as raw strings. Dictionary.Add throws if two parameters share
        /// a name.
        /// </summary>
        public virtual Dictionary<string, object> ParametersToDictionary(Dictionary<string, object> globalParameters)
        {
            Dictionary<string, object> returnVal = new Dictionary<string, object>();

            foreach( ProfileGroupParameter par in Parameters )
            {
                // "serie" is skipped in any casing, so "Serie" or "SERIE" never reaches the
                // result.
                if(!par.Name.Equals("serie", StringComparison.InvariantCultureIgnoreCase))
                {
                    if( par.Type == ProfileGroupParameter.ParameterType.numeric )
                    {
                        double parValue; 
                        if ( !double.TryParse( par.Value, NumberStyles.Number, 
                                               CultureInfo.InvariantCulture, out parValue ) )
                        {
                            parValue = Convert.ToDouble( Library.ScriptInterpreter.ExpressionEvaluator.Evaluate( par.Value, 
                                                                              globalParameters ) );
                        }

                        returnVal.Add(par.Name, parValue);
                    }
                    else
                    {
                        returnVal.Add(par.Name, par.Value);
                    }
                }
            }

            return returnVal;
        }

        public ProfileTransformation GetProfileTransformation( Dictionary<string, Object> globalParameters )
        {
            // With no fix parameters at all the result is the identity: zero angle, default
            // offset, no mirror. Otherwise each missing fix value falls back on its own in
            // GetAngle and GetOrigoOffset.
            if ( FixParameters.Count == 0 )
            {
                return new ProfileTransformation( 0, default( Vect2F ), false );
            }
            
            // The angle converts from degrees to radians and is then narrowed to float, so 90
            // becomes about 1.5708.
            return new ProfileTransformation( (float)BaseMath.Deg2Rad( GetAngle( globalParameters ) ), 
                                    GetOrigoOffset( globalParameters ), MirrorX);
        }

        protected override void CopyDataIntoClone( object clone, DuplicationContext ctx )
        {
            base.CopyDataIntoClone( clone, ctx );
            var cloned = (ProfileGroupBase) clone;
            
            cloned.Id = Id;
            // Library is shared by reference while the parameter collections are duplicated
            // through the context.
            cloned.Library = Library;
            cloned.Parameters = ctx.Duplicate( Parameters );
            cloned.FixParameters = ctx.Duplicate( FixParameters );
        }

        protected override void Deserialize( XElement xml, ManagedDeserializationContext ctx, params object[] args )
        {
            Id = XmlHelper.GetAttribute( xml, "id" );
            Parameters = ctx.Deserialize<ManagedParameterCollection<ProfileGroupParameter>>( xml.Element("ProfileGroupParameters") );
            FixParameters = ctx.Deserialize<ManagedParameterCollection>( xml.Element( "FixParameters" ) );

            // Library is not written by Serialize; it is restored here from the context on every
            // read.
            Library = ctx.Library as ScriptingLibrary;
        }

        protected override XElement Serialize( ManagedSerializationContext ctx, string name, params object[] args )
        {
            // The element takes the caller's name and carries only the id and the two parameter
            // collections.
            XElement xml = new XElement( name );

            xml.Add( new XAttribute( "id", Id ) );
            xml.Add( ctx.Serialize( Parameters, "ProfileGroupParameters", "Parameter" ) );
            xml.Add( ctx.Serialize(FixParameters, "FixParameters", "Parameter"));
            return xml;
        }
    }
}
