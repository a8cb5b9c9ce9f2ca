/*
 * Builds OxyPlot PlotModel objects from statistics lists for four chart types: a pie of match
 * results, a column chart, a stacked column chart of green, yellow and red cards per player, and a
 * horizontal bar chart. Each method stands alone and keeps no state: it creates a fresh model,
 * adds axes and then series, and returns it. The visible category window depends on
 * Session.Instance.IsTablet. Colors come from the SiOxyColors palette, or for the pie from
 * matching each label against localized Wins and Draws text resolved through Mvx.
 */
namespace VelmeRex.Core.Services.Statistics.PlotModels
{
    using System.Collections.Generic;

    using OxyPlot;
    using OxyPlot.Axes;
    using OxyPlot.Series;

    using VelmeRex.Core.Infrastructure;
    using VelmeRex.Core.Models.Statistics;
    using VelmeRex.Core.Resources.OxyColors;
    using VelmeRex.Core.Services.TextService;

    using Cirrious.CrossCore;

    /// <summary>
    /// A service for Plot Model interaction
    /// </summary>
    public class PlotModelsService : IPlotModelsService
    {
        #region CONSTRUCTORS

        /// <summary>
		/// Initializes a new instance of the <see cref="PlotModelsService"/> class.
		/// </summary>
        public PlotModelsService()
		{
		}

        #endregion

        #region METHODS

        /// <summary>
        /// Gets the pie model.
        /// </summary>
        /// <returns>The pie model.</returns>
        /// <param name="statistics">Statistics.</param>
        public PlotModel GetPieModel(List<MatchStatistics> statistics)
        {
            var model = new PlotModel()
            {
                PlotMargins = new OxyThickness(10)
            };

            // Because OutsideLabelFormat is cleared, the only text drawn is the white label inside
            // each slice, and the white stroke separates neighbouring slices.
            var pieSeries = new PieSeries()
            {
                StrokeThickness = 3,
                Stroke = OxyColors.White,
                StartAngle = 270,
                OutsideLabelFormat = null,
                InsideLabelColor = OxyColors.White,
                FontSize = 15
            };

            var colorIndex = 0;

            // Labels are compared by exact string equality against these localized strings, so the
            // statistics must carry labels produced by the same text service. Any label that
            // matches neither string gets the third palette color.
            var textService = Mvx.Resolve<ITextService>();
            var wins = textService.GetLocalizedText("Wins");
            var draws = textService.GetLocalizedText("Draws");

            // An empty list yields a pie with no slices. Entries with a zero or negative count are
            // skipped, so they never produce empty slices or stray labels.
            foreach (var stat in statistics)
            {
                if (stat.Count > 0)
                {
                    OxyColor color;

                    if (stat.Label.Equals(wins))
                    {
                        color = SiOxyColors.SiColors[0];
                    }
                    else if (stat.Label.Equals(draws))
                    {
                        color = SiOxyColors.SiColors[1];
                    }
                    else
                    {
                        color = SiOxyColors.SiColors[2];
                    }

                    // The slice text is the count itself, so a count of 5 is shown as "5". Color
                    // alone tells wins, draws and the rest apart.
                    pieSeries.Slices.Add(new PieSlice(stat.Count.ToString(), stat.Count)
                    {
                        Fill = color
                    });

                    colorIndex++;
                    if (colorIndex >= SiOxyColors.SiColors.Count)
                    {
                        colorIndex = 0;
                    }
                }
            }

            model.Series.Add(pieSeries);

            return model;
        }
    
        /// <summary>
        /// Gets the column model.
        /// </summary>
        /// <returns>The column model.</returns>
        /// <param name="statistics">Statistics.</param>
        /// <param name="renderPercentageSign">If set to <c>true</c> render percentage sign.</param>
        public PlotModel GetColumnModel(List<MatchStatistics> statistics, bool renderPercentageSign)
        {
            var model = new PlotModel()
            {
                PlotAreaBorderColor = OxyColors.White
            };

            // An empty list returns a bare model with no axes or series. Without this return the
            // category axis would get an AbsoluteMaximum of -0.5, which is below its
            // AbsoluteMinimum.
            if (statistics.Count == 0)
            {
                return model;
            }

            // With Minimum -0.5 and Maximum 2.5, the first view spans three categories centred on
            // indices 0, 1 and 2; on tablets 9.5 widens this to ten. Further categories are
            // reached by panning, which AbsoluteMinimum and AbsoluteMaximum bound to the first and
            // last category. Zoom is disabled.
            var maxCategories = 2.5;

            if (Session.Instance.IsTablet)
            {
                maxCategories = 9.5;
            }

            var categoryAxis = new CategoryAxis()
            {
                FontSize = 15,
                GapWidth = .3,
                AbsoluteMinimum = -.5,
                AbsoluteMaximum = statistics.Count - .5,
                Minimum = -.5,
                Maximum = maxCategories,
                IsZoomEnabled = false
            };
            
            // Both bounds start at zero, so the value range always includes zero. Counts {3, 7}
            // give 0 to 7, and {-2, 4} give -2 to 4. With zero padding, the tallest column reaches
            // the top of the plot area.
            var highestNumber = 0;
            var lowestNumber = 0;

            foreach (var stat in statistics)
            {
                // Labels are added in list order, which is the same order the column items are
                // added below, so category i pairs with item i.
                categoryAxis.Labels.Add(stat.Label);
                if (stat.Count > highestNumber)
                {
                    highestNumber = stat.Count;
                }

                if (stat.Count < lowestNumber)
                {
                    lowestNumber = stat.Count;
                }
            }

            model.Axes.Add(categoryAxis);

            var valueAxis = new LinearAxis()
            {
                IsAxisVisible = false,
                AbsoluteMinimum = lowestNumber,
                AbsoluteMaximum = highestNumber,
                MaximumPadding = 0,
                MinimumPadding = 0,
                FontSize = 15
            };

            model.Axes.Add(valueAxis);

            // Values are not scaled. A count of 40 renders as "40%", so callers passing true must
            // already supply percentages.
            var format = "{0}";
            if (renderPercentageSign)
            {
                format = "{0}%";
            }

            var columnSeries = new ColumnSeries()
            {
                LabelFormatString = format,
                LabelPlacement = LabelPlacement.Inside,
                FontSize = 15,
                FontWeight = FontWeights.Bold,
                TextColor = OxyColors.White,
                StrokeColor = OxyColors.White
            };

            // The palette index wraps to zero once it reaches the palette size. If the palette
            // holds three colors, the fourth column reuses the first color.
            var colorIndex = 0;

            foreach (var stat in statistics)
            {
                columnSeries.Items.Add(new ColumnItem()
                {
                    Value = stat.Count,
                    Color = SiOxyColors.SiColors[colorIndex]
                });

                colorIndex++;
                if (colorIndex >= SiOxyColors.SiColors.Count)
                {
                    colorIndex = 0;
                }
            }

            model.Series.Add(columnSeries);

            return model;
        }

        /// <summary>
        /// Gets the column stack model.
        /// </summary>
        /// <returns>The column stack model.</returns>
        /// <param name="statistics">Statistics.</param>
        public PlotModel GetColumnStackModel(List<CardStatistics> statistics)
        {
            var model = new PlotModel()
            {
                PlotAreaBorderColor = OxyColors.White
            };

            // As in the column chart, an empty list returns a bare model so the category axis
            // never gets a negative AbsoluteMaximum.
            if (statistics.Count == 0)
            {
                return model;
            }

            // The same window as the column chart: three players visible at once, or ten on a
            // tablet, with the rest reachable by panning.
            var maxCategories = 2.5;

            if (Session.Instance.IsTablet)
            {
                maxCategories = 9.5;
            }

            var categoryAxis = new CategoryAxis()
            {
                FontSize = 15,
                GapWidth = .3,
                AbsoluteMinimum = -.5,
                AbsoluteMaximum = statistics.Count - .5,
                Minimum = -.5,
                Maximum = maxCategories,
                IsZoomEnabled = false
            };

            foreach (var stat in statistics)
            {
                categoryAxis.Labels.Add(stat.PlayerName);
            }

            model.Axes.Add(categoryAxis);

            // No absolute limits are set, so the value range follows the data. Pan and zoom are
            // off, so the stacked columns stay fully in view.
            var valueAxis = new LinearAxis()
            {
                IsAxisVisible = false,
                MaximumPadding = 0,
                MinimumPadding = 0,
                FontSize = 15,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };

            model.Axes.Add(valueAxis);

            var greenCardSeries = new ColumnSeries()
            {
                LabelFormatString = "{0}",
                LabelPlacement = LabelPlacement.Base,
                FontSize = 15,
                FontWeight = FontWeights.Bold,
                TextColor = OxyColors.White,
                StrokeColor = OxyColors.White,
                IsStacked = true
            };

            var yellowCardSeries = new ColumnSeries()
            {
                LabelFormatString = "{0}",
                LabelPlacement = LabelPlacement.Base,
                FontSize = 15,
                FontWeight = FontWeights.Bold,
                TextColor = OxyColors.White,
                StrokeColor = OxyColors.White,
                IsStacked = true
            };

            var redCardSeries = new ColumnSeries()
            {
                LabelFormatString = "{0}",
                LabelPlacement = LabelPlacement.Base,
                FontSize = 15,
                FontWeight = FontWeights.Bold,
                TextColor = OxyColors.White,
                StrokeColor = OxyColors.White,
                IsStacked = true
            };

            // All three series receive one item per player in the same pass, so index i in each
            // series belongs to statistics[i]. IsStacked then makes each column's height the sum
            // of that player's green, yellow and red counts.
            foreach (var stat in statistics)
            {
                greenCardSeries.Items.Add(new ColumnItem()
                {
                    Value = stat.GreenCards,
                    Color = SiOxyColors.SiGreen
                });

                yellowCardSeries.Items.Add(new ColumnItem()
                {
                    Value = stat.YellowCards,
                    Color = SiOxyColors.SiYellow
                });

                redCardSeries.Items.Add(new ColumnItem()
                {
                    Value = stat.RedCards,
                    Color = SiOxyColors.SiRed
                });
            }

            model.Series.Add(greenCardSeries);
            model.Series.Add(yellowCardSeries);
            model.Series.Add(redCardSeries);

            return model;
        }

        /// <summary>
        /// Gets the bar model.
        /// </summary>
        /// <returns>The bar model.</returns>
        /// <param name="statistics">Statistics.</param>
        public PlotModel GetBarModel(List<MatchStatistics> statistics)
        {
            var model = new PlotModel()
            {
                PlotAreaBorderColor = OxyColors.White
            };

            // Only null is rejected here. An empty list passes and yields an axis with no labels
            // and a value range of 0 to 0.
            if (statistics == null)
            {
                return model;
            }

            // With categories on the right and the value axis at the bottom, the items are drawn
            // as horizontal bars.
            var goalAxis = new CategoryAxis()

            {
                FontSize = 15,
                GapWidth = .3,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Position = AxisPosition.Right
            };

            // As in the column chart, both bounds start at zero, so the value range always
            // includes zero. Counts {2, 5} give 0 to 5.
            var highestNumber = 0;
            var lowestNumber = 0;

            foreach (var stat in statistics)
            {
                goalAxis.Labels.Add(stat.Label);

                if (stat.Count > highestNumber)
                {
                    highestNumber = stat.Count;
                }

                if (stat.Count < lowestNumber)
                {
                    lowestNumber = stat.Count;
                }
            }

            model.Axes.Add(goalAxis);

            var valueAxis = new LinearAxis()
            {
                IsAxisVisible = false,
                AbsoluteMinimum = lowestNumber,
                AbsoluteMaximum = highestNumber,
                MaximumPadding = 0,
                MinimumPadding = 0,
                FontSize = 21,
                Position = AxisPosition.Bottom
            };

            model.Axes.Add(valueAxis);

            // Labels sit inside each bar in black, and the font is larger than in the column
            // charts.
            var aggregatedGoalSeries = new BarSeries()
                {
                    LabelFormatString = "{0}",
                    LabelPlacement = LabelPlacement.Inside,
                    FontSize = 21,
                    FontWeight = FontWeights.Bold,
                    TextColor = OxyColors.Black,
                    StrokeColor = OxyColors.White
                };

            var colorIndex = 0;

            // The palette is cycled the same way as in the column chart, wrapping to the first
            // color after the last one.
            foreach (var stat in statistics)
            {
                aggregatedGoalSeries.Items.Add(new BarItem()
                {
                    Value = stat.Count,
                    Color = SiOxyColors.SiColors[colorIndex]
                });

                colorIndex++;
                if (colorIndex >= SiOxyColors.SiColors.Count)
                {
                    colorIndex = 0;
                }
            }

            model.Series.Add(aggregatedGoalSeries);

            return model;
        }

        #endregion
    }
}
