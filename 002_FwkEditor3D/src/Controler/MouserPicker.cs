using GlmSharp;
using Kernel.dotnet.SceneGraph;
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet.SceneGraph.Picking;

namespace FwkEditor3D.Controler
{
    /// <summary>
    /// Klasse zur Objektselektion in der 3D-Zelle
    /// </summary>
    public class MouserPicker
    {
        /// <summary>
        /// Scene elements whose exact runtime type is listed here are kept as they are; matching
        /// uses GetType equality, so subclasses do not match.
        /// </summary>
        private static List<Type> supportedTypes = new List<Type>
                                                     {
                                                         typeof(Kernel.dotnet.SceneGraph.Dimension),
                                                         typeof(Kernel.dotnet.SceneGraph.DimensionLock)
                                                     };

        /// <summary>
        /// Maps each scene type to the wireframe type it stands for; the picked scene element is
        /// replaced by its WireframeRef.
        /// </summary>
        private static List<Tuple<Type, Type>> supportedWireframeTypes = new List<Tuple<Type, Type>>()
            {
                new Tuple<Type, Type>(typeof(Kernel.dotnet.SceneGraph.Edge), typeof(WireframeEdge)),
                new Tuple<Type, Type>(typeof(Kernel.dotnet.SceneGraph.Infill), typeof(WireframeFace)),
                new Tuple<Type, Type>(typeof(Kernel.dotnet.SceneGraph.Node), typeof(WireframeVertex)),
            };

        /// <summary>
        /// Each entry holds the picked object, its distance along the ray, and the world hit point.
        /// </summary>
        private List<Tuple<object, float, vec3>> PickedElements
        {
            get;
            set;
        }

        /// <summary>
        /// The scene element of each entry of PickedElements, at the same index.
        /// </summary>
        private readonly List<GraphElement> pickedGraphElements = new List<GraphElement>();

        public MouserPicker()
        {
            PickedElements = new List<Tuple<object, float, vec3>>();
        }
        
        /// <summary>
        /// Pickt Wireframe-Elemente, welche nachfolgend in einer umfassenden Datenstruktur verwaltet werden
        /// </summary>
        /// <param name="MousePos"></param>
        /// <param name="camera"></param>
        /// <param name="scene"></param>
        public void Pick(System.Drawing.Point MousePos, Kernel.dotnet.SceneGraph.Camera camera, Kernel.dotnet.SceneGraph.Scene scene)
        {
            // Nur das letzte Pick soll von Relevanz sein
            PickedElements.Clear();
            pickedGraphElements.Clear();

            // The hit point is origin plus distance times the normalized direction, e.g. distance
            // 2 along (0,0,1) from the origin gives (0,0,2).
            Ray r = camera.Cast(MousePos);
            List<Tuple<GraphElement, float>> pickresult = scene.DistPick(r);
            foreach (var element in pickresult)
            {
                bool isFound = false;
                foreach (var type in supportedTypes)
                {
                    // Only the first matching dimension element is kept, and picking stops there,
                    // so wireframe hits after it in the pick result are dropped.
                    if (element.Item1.GetType() == type)
                    {
                        PickedElements.Add(new Tuple<object, float, vec3>(element.Item1, element.Item2, element.Item2 * r.Direction.Normalized + r.Origin));
                        pickedGraphElements.Add(element.Item1);
                        isFound = true;
                        break;
                    }
                }
                if (isFound)
                    // weil Wireframe ModelStatus objekte enthält
                    // durch eine return anweisung wird die weiterverarbeitung abgebrochen
                    // und somit die weitere typisierung in unten abgearbeitet
                    // Dazu muss aber ein isFound Flag gesetzt werden , da innere  break
                    // nur aus der inneren Schleife herausbringt
                    return;

                // SCIO-342: Es werden nur Elemente die im Wireframe sind unterstützt, daher ist es nicht möglich auf Elemente im IFC Objekt zu selektieren.
                // Wenn sich doch ein solches Element im PickedElement wiederfindet, so soll kein FallBack auf die Wireframe Seite stattfinden. Aus der Fehlermeldung
                // geht nicht hervor welches Element im Querry gefunden wurde. Somit wird hier entschieden dies zu unterlassen, da man nicht die Aufmerksamkeit des
                // Benutzers auf unmögliche Aktionen lenken kann aber nicht weiss welche Aktionen genau gemacht werden können.
                // Häufig passiert dies wenn Elemente im IFC Objekt vorhanden sind aber nicht im Revit Objekt, speziell bei Faces kann es vorkommen dass dies nicht unterstützt ist.

                // Dies hat zur Folge das unterhalb der angegebenen Typen jeder Typ hinzugefügt werden muss der gepickt werden soll, und dafür natürlich auch wireframe implementiert werden muss.

                foreach (var type in supportedWireframeTypes)
                {
                    // Elements of any other type are skipped without a fallback, so a type must be
                    // listed here to become pickable.
                    if (element.Item1.GetType() == type.Item1)
                    {
                        // The cast throws if WireframeRef is set but is not a WireframeElement; a
                        // null reference is added as a null entry.
                        PickedElements.Add(new Tuple<object, float, vec3>((WireframeElement)element.Item1.WireframeRef, element.Item2, element.Item2 * r.Direction.Normalized + r.Origin));
                        pickedGraphElements.Add(element.Item1);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Liefert alle gepickten Elemente
        /// </summary>
        /// <returns></returns>
        public List<Tuple<object, float, vec3>> RetrieveAll()
        {
            return PickedElements;
        }

        /// <summary>
        /// The picked elements whose scene element is not drawn as background.
        /// </summary>
        public List<Tuple<object, float, vec3>> RetrieveNotBackground()
        {
            return PickedElements.Where((picked, i) => !pickedGraphElements[i].IsBackground).ToList();
        }

        /// <summary>
        /// Returns the first picked object matching any of the three types, or null when none
        /// match.
        /// </summary>
        internal object RetrieveTypes<T1, T2, T3>()
        {
            foreach(Tuple<object,float,vec3> t in PickedElements)
            {
                if (t.Item1 is T1 || t.Item1 is T2 || t.Item1 is T3)
                    return t.Item1;
            }
            return null;
        }
        /// <summary>
        /// Liefert erstes überhaupt getickte typisierte Element aus der Pickliste
        /// </summary>
        /// <param name="pHitPoint"></param>
        /// <returns></returns>
        public T RetrieveOne<T>(ref vec3 pHitPoint) where T : class
        {
            foreach (Tuple<object, float, vec3> t in PickedElements)
            {
                if (t.Item1 as T != null)
                {
                    pHitPoint = t.Item3;
                    return t.Item1 as T;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Liefert das erste typisierte Element aus der Pickliste, das in "filtered" enthalten ist
        /// </summary>
        /// <param name="filtered"></param>
        /// <returns></returns>
        public T RetrieveOneFiltered<T>(ref vec3 pHitPoint, List<T> filtered) where T : class
        {
                foreach (Tuple<object, float, vec3> t in PickedElements)
                {
                    T data = t.Item1 as T;
                    if (data != null)
                    {
                        if(filtered == null || filtered.Contains(data))
                        {
                            pHitPoint = t.Item3;
                            return t.Item1 as T;
                        }

                    }
                }
            return default(T);
        }

        /// <summary>
        /// Retrieve first element of hitlist
        /// </summary>
        /// <returns></returns>
        public object RetrieveFirst(ref vec3 hitPoint)
        {
            // The first entry is whatever the scene pick returned first; this class does not sort
            // by distance.
            if (PickedElements.Count > 0)
            {
                hitPoint = PickedElements.First().Item3;
                return PickedElements.First().Item1;
            }
                
            else
                return null;
        }

        /// <summary>
        /// Check if there is a typed Element in PickResult
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool ContainsType<T>() where T : class
        {

            foreach (Tuple<object, float, vec3> t in PickedElements)
            {
                if (t.Item1 is T )
                    return true;
            }
            return false;

        }
    }
}
