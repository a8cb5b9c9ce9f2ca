/*
 * Contract for building OxyPlot PlotModel charts from statistics lists; only the column-stack
 * model takes CardStatistics, and only the column model takes a flag for rendering a percentage
 * sign.
 */
using System.Collections.Generic;
using OxyPlot;
using VelmeRex.Core.Models.Statistics;

namespace VelmeRex.Core.Services.Statistics.PlotModels
{
    public interface IPlotModelsService
    {
        PlotModel GetPieModel(List<MatchStatistics> statistics);

        PlotModel GetColumnModel(List<MatchStatistics> statistics, bool renderPercentageSign);

        PlotModel GetColumnStackModel(List<CardStatistics> statistics);

        PlotModel GetBarModel(List<MatchStatistics> statistics);
    }
}
