/*
 * Registers the workflow types with a serialization profile, including the shared Idle phase under
 * a fixed global name. Only a root call extends the simplified type map; nested calls pass false.
 */
using Welnevan.Serialization;

namespace Welnevan.AppFwExt.Workflow {
    public static class WorkflowSerialization {
        public static void Init(SerializationProfile profile, bool thisCallIsRootInit = true) {
            SerializationProfile.EnsureComponentRegistered<Phase>();
            profile.RegisterGlobalObject("Phase.Idle", Phase.Idle);

            if (thisCallIsRootInit) {
                profile.ExtendSimplifyedTypeMap();
            }
        }

        public static void Init(SerializationContext ctx) {
            Init(ctx.Profile);
        }

        public static void Init(DeserializationContext ctx) {
            Init(ctx.Profile);
        }
    }
}
