/*
 * Builds one recipe row for a machine panel: a progress bar, the duration, a cell per input and
 * output product, and an optional drag handle for reordering. Every live value is read through
 * executorProvider inside Observe callbacks, so each refresh asks the provider for the executor
 * again instead of keeping one instance. Outputs marked hidden are skipped, and pollution outputs
 * get an air cell instead of a product cell. When onReorder is given, a handle column sits
 * absolutely on the left edge, and the main row and ExtraWidth are widened by the handle's full
 * width so the content clears it.
 */
using System;
using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Products;
using Mafi.Core.Syncers;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Component.Manipulators;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Core.UserInterface.Components;

public sealed class CustomMachineRecipeUi : RecipeUi
{
    private static readonly Px HANDLE_PADDING = 1.pt();
    private static readonly Px HANDLE_SIZE = 10.px();
    private static readonly Px HANDLE_COLUMN_BORDER = 1.px();
    private static readonly Px HANDLE_COLUMN_RECIPE_SPACING = 1.px();
    /// <summary>
    /// Adds padding on both sides, the spacing, the border and the icon: with 1pt padding, 1px
    /// spacing, 1px border and a 10px icon this is 2pt + 12px.
    /// </summary>
    private static readonly Px HANDLE_COLUMN_TOTAL_WIDTH = HANDLE_PADDING * 2 + HANDLE_COLUMN_RECIPE_SPACING + HANDLE_COLUMN_BORDER + HANDLE_SIZE;
    
    public CustomMachineRecipeUi(
        Func<IRecipeExecutorForUi> executorProvider,
        IRecipeForUi recipe,
        Action<int, int> onReorder = null,
        Action<ProductProto> onProductClick = null,
        bool normalize = true) : base(onProductClick)
    {
        AddBackground();
        Normalize(normalize);
        this.PaddingTopBottom(2.px());

        ProgressBar progressBar = AddRecipeProgress();
        progressBar.Observe(() => executorProvider().ProgressOnRecipe(recipe)).Do(
            (Percent progress) =>
            {
                // For recipes of one second or less, any positive progress is drawn as a full bar.
                if (recipe.Duration <= 1.Seconds() && progress.IsPositive)
                {
                    progress = Percent.Hundred;
                }
                progressBar.Value(progress);
                // At zero progress the bar is hidden; any positive progress forces the hover
                // style.
                progressBar.State((!progress.IsPositive) ? DisplayState.Hidden : DisplayState.ForceHover);
            }
        );

        this
            .Observe(() => executorProvider().GetTargetDurationFor(recipe))
            .Observe(() => executorProvider().GetDurationInfo())
            .Do(
                (Duration duration, ExecutorDurationInfoUi durationInfo) =>
                {
                    // Both observers feed one callback, so a change in either the target duration
                    // or the multiplier and boost state redraws the duration.
                    SetDuration(duration, durationInfo.DurationMultiplier, durationInfo.IsBoosted);
                }
            );

        foreach (RecipeInput input in recipe.AllUserVisibleInputs)
        {
            DynamicProductUi inputUi = AddDynamicInput(input.Product);
            this
                .Observe(() => executorProvider().GetInputQuantityFor(input.Product))
                .Observe(() => executorProvider().GetInputCapacityFor(input.Product))
                .Do(
                (Quantity stored, Quantity capacity) =>
                {
                    inputUi.Values(stored, capacity, input.Quantity);
                }
            );
        }

        // Counts only product cells actually added, because hidden and pollution outputs are
        // skipped by continue; a recipe whose outputs are all pollution still gets the output
        // placeholder.
        int addedOutputs = 0;
        foreach (RecipeOutput output in recipe.AllUserVisibleOutputs)
        {
            if (output.HideInUi)
                continue;

            if (output.IsPollution)
            {
                AddPollutedAir(output);
                continue;
            }

            DynamicProductUi outputUi = AddDynamicOutput(output.Product);

            this
                .Observe(() => executorProvider().GetOutputQuantityFor(output.Product))
                .Observe(() => executorProvider().GetOutputCapacityFor(output.Product))
                .Observe(() => (executorProvider() as Machine)?.VirtualOutputMultiplier ?? Percent.Hundred)
                .Do(
                (Quantity stored, Quantity capacity, Percent virtOutputMult) =>
                {
                    Quantity quantity = output.Quantity;
                    // Only virtual products are scaled: an output of 10 at a 150% multiplier shows
                    // 15.
                    if (virtOutputMult != Percent.Hundred && output.Product.Type == Mafi.Core.Products.VirtualProductProto.ProductType)
                        quantity = quantity.ScaledBy(virtOutputMult);

                    outputUi.Values(stored, capacity, quantity);
                }
            );
            addedOutputs++;
        }

        AddPowerMultiplierIfCan(recipe);

        // Every user-visible input gets a cell, so the input placeholder appears only when the
        // recipe lists none.
        if (recipe.AllUserVisibleInputs.Length == 0)
            AddInputPlaceholder();
        if (addedOutputs == 0)
            AddOutputPlaceholder();

        // Add reorder handle
        if (onReorder is not null)
        {
            Column reorderHandleColumn = new Column();
            reorderHandleColumn.Add(temp =>
            {
                // Stretched from top to bottom on the left edge, with rounded left corners to
                // match the row.
                temp
                    .Class(Cls.reorderHandle)
                    .Background(0x313233)
                    .BorderRight(HANDLE_COLUMN_BORDER, 0x2a2a2a)
                    .BorderRadiusLeft(4)
                    .AbsolutePosition(top: 0.px(), bottom: 0.px(), left: 0.px())
                    .JustifyItemsCenter()
                    .Padding(HANDLE_PADDING);
            });

            reorderHandleColumn.Add(
                new Icon("Assets/Unity/UserInterface/General/Drag.svg")
                    .Opacity(0.6f)
                    .Size(HANDLE_SIZE)
                    .AlignSelfCenter()
            );

            var component = AddAndReturn(reorderHandleColumn);
            MainRow.MarginLeft(HANDLE_COLUMN_TOTAL_WIDTH);
            ExtraWidth += HANDLE_COLUMN_TOTAL_WIDTH;

            // The manipulator is attached to the handle column's root element, and its
            // order-change events go straight to onReorder.
            var manipulator = new Reorderable(component.RootElement, true);
            manipulator.OnOrderChanged += onReorder;
            this.AddManipulator(manipulator);
        }
    }
}
