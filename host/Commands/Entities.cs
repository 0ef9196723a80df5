// The host's entity commands: build an entity of a proto as the game does when its construction ends, and list them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Prototypes;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("build", "build <protoId> [x y z [turns | x2 y2 z2]]", "an entity of that proto, as the game makes it when construction ends, at a tile, turned by quarter turns; a conveyor from a tile to another")]
        private void build(string[] args, string rest)
        {
            // The proto id is the first argument, falling back to rest when args is empty.
            string id = args.Length > 0 ? args[0] : rest;
            Proto proto = ProtosDb.Get(new Proto.ID(id)).ValueOrNull;
            if (proto == null)
            {
                Console.WriteLine($"No proto '{id}'.");
                return;
            }
            // Any number after the proto id that is not an integer makes int.Parse throw. With
            // fewer than three numbers the position stays default. With four or five, the fourth
            // is the count of quarter turns, so "build P 10 20 0 1" places at (10,20,0) turned
            // once.
            int[] numbers = args.Skip(1).Select(int.Parse).ToArray();
            var transform = new TileTransform(numbers.Length >= 3 ? new Tile3i(numbers[0], numbers[1], numbers[2]) : default,
                new Transform90RotFlip(numbers.Length >= 4 ? numbers[3] : 0, false));
            // With no entity class for the proto, nothing is built.
            Type entityType = entityTypeFor(proto);
            if (entityType == null)
            {
                Console.WriteLine($"No entity class takes a {proto.GetType().Name}.");
                return;
            }
            // A conveyor runs straight from the tile given to the one after it; its ends connect.
            object[] given = proto is TransportProto && numbers.Length >= 6
                ? new object[] { new TransportTrajectory(transform.Position, new Tile3i(numbers[3], numbers[4], numbers[5])) }
                : new object[0];
            // Prepend puts each item in front, so the last one called comes first. The arguments
            // run id, proto, transform, then the trajectory when there is one.
            var entity = (Entity)Resolver.Instantiate(entityType, given.Prepend(transform).Prepend(proto).Prepend(EntitiesManager.GetNextId()).ToArray());
            (entity as StaticEntity)?.FinishConstruction();
            // The manager is given the entity only after its construction has been finished.
            EntitiesManager.Add(entity);
            // A transport's ports are handed to the ports manager so they can connect to ports
            // already in place at its ends.
            if (entity is Transport transport)
                foreach (var port in transport.Ports)
                    Resolver.Resolve<Mafi.Core.Ports.IoPortsManager>().AddPortAndTryConnect(port);
            Console.WriteLine($"Built {entity} of {proto.Id}.");
        }

        [HostCommand("destroy", "destroy <entityId>", "an entity deconstructed: taken off the map and destroyed")]
        private void destroy(string[] args, string rest)
        {
            // Uses the whole rest text as the id, so the id must be the only text after the
            // command; a leading '#' is allowed.
            IEntity entity = EntitiesManager.Entities.FirstOrDefault(e => e.Id.Value.ToString() == rest.TrimStart('#'));
            if (entity == null)
            {
                Console.WriteLine($"No entity #{rest}.");
                return;
            }
            EntitiesManager.Remove(entity);
            ((Entity)entity).Destroy();
            Console.WriteLine($"Destroyed {entity}.");
        }

        [HostCommand("entities", "entities", "entities with id, proto and state")]
        private void printEntities(string[] args, string rest)
        {
            // A snapshot, so the total printed at the end matches the rows listed.
            IEntity[] entities = EntitiesManager.Entities.ToArray();
            foreach (IEntity entity in entities)
            {
                Console.WriteLine($"#{entity.Id} {entity.GetType().Name} of {entity.Prototype.Id}");
                // Each entity's member values are indented under its header line, followed by its
                // explicitly implemented interface properties.
                foreach (var (name, value) in members(entity, typeof(LayoutEntity)).Concat(interfaceMembers(entity)))
                    Console.WriteLine($"    {name}: {value}");
            }
            Console.WriteLine($"{entities.Length} entities.");
        }

        /// <summary>What the entity gives through the game's interfaces it implements explicitly (a machine's
        /// computing, maintenance and workers), by the property's short name.</summary>
        private static IEnumerable<(string Name, string Value)> interfaceMembers(IEntity entity)
        {
            // Walks from the entity's own type up to LayoutEntity but not including it, so
            // properties declared on LayoutEntity and its bases are skipped.
            for (Type type = entity.GetType(); type != null && type != typeof(LayoutEntity); type = type.BaseType)
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value;
                    try
                    {
                        // An explicit implementation is a non-public property whose name carries
                        // the interface's full name, as in "Ns.IWorkers.Count". Names without a
                        // dot, indexers and write-only properties are skipped.
                        if (!property.Name.Contains('.') || property.GetIndexParameters().Length > 0 || property.GetMethod == null)
                            continue;
                        value = property.GetValue(entity);
                    }
                    catch (Exception)
                    {
                        // A getter that throws skips only that property. The yield sits outside
                        // the try because C# allows no yield return inside a try that has a catch.
                        continue;
                    }
                    // Keeps the text after the last dot, so "Ns.IWorkers.Count" prints as "Count".
                    yield return (property.Name.Substring(property.Name.LastIndexOf('.') + 1), Format(value));
                }
        }

        /// <summary>The entity class the game builds for a proto: a non-abstract entity class of the stand-in or a
        /// loaded mod whose constructor takes that proto's type or a base of it (the nearest one wins).</summary>
        private Type entityTypeFor(Proto proto)
        {
            // Scans the entity assembly first, then each mod's assembly; Distinct keeps a shared
            // assembly from being scanned twice. Every constructor parameter whose Proto type the
            // given proto is an instance of adds a candidate.
            var candidates =
                from assembly in Mods.Select(m => m.GetType().Assembly).Prepend(typeof(Entity).Assembly).Distinct()
                from type in assembly.GetTypes()
                where !type.IsAbstract && !type.ContainsGenericParameters && typeof(Entity).IsAssignableFrom(type)
                from ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                from parameter in ctor.GetParameters()
                where typeof(Proto).IsAssignableFrom(parameter.ParameterType) && parameter.ParameterType.IsInstanceOfType(proto)
                select (type, depth: depthOf(parameter.ParameterType));
            // The deepest parameter type wins, so a constructor taking the proto's exact class
            // outranks one taking Proto. OrderByDescending is stable, so ties keep the earlier
            // candidate. No match gives null.
            return candidates.OrderByDescending(c => c.depth).Select(c => c.type).FirstOrDefault();
        }

        /// <summary>
        /// Counts the type and each of its bases, so object gives 1 and a class directly under
        /// object gives 2.
        /// </summary>
        private static int depthOf(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType)
                depth++;
            return depth;
        }
    }
}
