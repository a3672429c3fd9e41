// Native-kernel stand-in (not the project's code): the native functions that 029's wrappers call
// through Module1: the shape models' member counts, the beam load's values and force list, a
// beam's limit type, the construction's section resources and the native scene (a renderer:
// nothing is drawn).
using System;
using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    internal static unsafe class Module1
    {
        internal static void delete(void* p, ulong size)
        {
            NativeHeap.Free(p);
        }

        // Member counts of the shape models.
        internal static void oop(H_WindowModel* model, int value) { model->NumberOfVents = value; }
        internal static void oon(H_VerandaModel* model, int value) { model->Model.Mullions = value; }
        internal static void oom(H_VerandaModel* model, int value) { model->Model.Rafters = value; }
        internal static void ool(H_VerandaModel* model, int value) { model->Model.Transoms = value; }
        internal static void ook(H_VerandaModel* model, int value) { model->Model.TransomsTop = value; }
        internal static void ooi(H_TwoPanesModel* model, int value) { model->Rafters = value; }
        internal static void ooh(H_TwoPanesModel* model, int value) { model->TransomsLeft = value; }
        internal static void oog(H_TwoPanesModel* model, int value) { model->TransomsRight = value; }
        internal static void oiy(H_SloppedFacadeModel* model, int value) { model->Model.Mullions = value; }
        internal static void oix(H_SloppedFacadeModel* model, int value) { model->Model.Rafters = value; }
        internal static void oiw(H_SloppedFacadeModel* model, int value) { model->Model.Transoms = value; }
        internal static void oiv(H_SloppedFacadeModel* model, int value) { model->Model.TransomsTop = value; }

        /// <summary>The section resources of the construction, one block per construction.</summary>
        internal static H_StaticResources* oks(H_StaticConstruction* construction)
        {
            return NativeHeap.Member<H_StaticResources>(construction, "Resources");
        }

        /// <summary>Sets the beam's limit type.</summary>
        internal static void odh(H_StaticBeam* beam, int limitType)
        {
            beam->LimitType = limitType;
        }

        /// <summary>Destroys the native scene (its drawing is the renderer's).</summary>
        internal static void obz(NativeSceneBase* scene)
        {
            NativeHeap.Destroy(scene);
        }

        /// <summary>Hands the statics object to the scene to draw; the scene deletes it.</summary>
        internal static void oby(NativeScene* scene, H_StaticsObject* statics)
        {
            H_StaticsObject* old = (H_StaticsObject*)NativeHeap.Get<IntPtr>(scene, "Statics");
            if (old != null && old != statics)
            {
                H_StaticsObject.Delete(old);
            }
            NativeHeap.Set(scene, "Statics", (IntPtr)statics);
        }

        // The beam load: its values and its list of (force, position) pairs, read one by one after
        // nxu resets the reading position.
        internal static int nxv(H_BeamLoad* load) { return load->SegmentId; }
        internal static void nxy(H_BeamLoad* load, int value) { load->SegmentId = value; }
        internal static bool nxo(H_BeamLoad* load) { return load->IsVertical != 0; }
        internal static void nxn(H_BeamLoad* load, bool value) { load->IsVertical = (byte)(value ? 1 : 0); }
        internal static bool nxm(H_BeamLoad* load) { return load->IsPlain != 0; }
        internal static void nxl(H_BeamLoad* load, bool value) { load->IsPlain = (byte)(value ? 1 : 0); }
        internal static double nxk(H_BeamLoad* load) { return load->StartLoad; }
        internal static void nxj(H_BeamLoad* load, double value) { load->StartLoad = value; }
        internal static double nxi(H_BeamLoad* load) { return load->EndLoad; }
        internal static void nxh(H_BeamLoad* load, double value) { load->EndLoad = value; }
        internal static double nxg(H_BeamLoad* load) { return load->StartX; }
        internal static void nxf(H_BeamLoad* load, double value) { load->StartX = value; }
        internal static double nxe(H_BeamLoad* load) { return load->EndX; }
        internal static void nxd(H_BeamLoad* load, double value) { load->EndX = value; }

        internal static void nxu(H_BeamLoad* load)
        {
            NativeHeap.Set(load, "ReadX", 0);
            NativeHeap.Set(load, "ReadF", 0);
        }

        internal static double* nxt(H_BeamLoad* load)
        {
            return Next(load, "X", "ReadX");
        }

        internal static double* nxs(H_BeamLoad* load)
        {
            return Next(load, "F", "ReadF");
        }

        internal static void nxr(H_BeamLoad* load)
        {
            Values(load, "X").Clear();
        }

        internal static void nxq(H_BeamLoad* load)
        {
            Values(load, "F").Clear();
        }

        internal static void nxp(H_BeamLoad* load, double force, double position)
        {
            Values(load, "F").Add(force);
            Values(load, "X").Add(position);
        }

        private static List<double> Values(H_BeamLoad* load, string name)
        {
            List<double> values = NativeHeap.Get<List<double>>(load, name);
            if (values == null)
            {
                values = new List<double>();
                NativeHeap.Set(load, name, values);
            }
            return values;
        }

        /// <summary>The next value of the list, or null after the last one.</summary>
        private static double* Next(H_BeamLoad* load, string name, string position)
        {
            List<double> values = Values(load, name);
            int index = NativeHeap.Get<int>(load, position);
            if (index >= values.Count)
            {
                return null;
            }
            NativeHeap.Set(load, position, index + 1);
            double* value = (double*)NativeHeap.Member(load, name + index, sizeof(double));
            *value = values[index];
            return value;
        }
    }
}
